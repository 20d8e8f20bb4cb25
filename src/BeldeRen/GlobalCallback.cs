namespace BeldeRen {

    /// <summary>
    /// Callback event parameter less
    /// </summary>
    public delegate void GlobalCallback();


    /// <summary>
    /// Callback event
    /// </summary>
    public delegate void GlobalCallback<T>(T arg1);

   
    /// <summary>
    /// Callback event
    /// </summary>
    public delegate void GlobalCallback<T, U>(T arg1, U arg2);

  
    /// <summary>
    /// Callback event
    /// </summary>
    public delegate void GlobalCallback<T, U, V>(T arg1, U arg2, V arg3);

   
    /// <summary>
    /// Callback event
    /// </summary>
    public delegate void GlobalCallback<T, U, V, W>(T arg1, U arg2, V arg3, W arg4);
}
