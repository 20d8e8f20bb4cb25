using UnityEngine;

// This "using" statement is recommended. It brings in the Rewired Demos with minimal additional typing.
using Rewired.Demos;

namespace Rewired.Demos.CustomPlatform {
    public enum CustomPlatformType {
        MyPlatform
    }

    /// <summary>
    /// Both fields are 16-bit, so each ID ranges from 0 to 65535, which matches USB vendor and
    /// product IDs.
    /// </summary>
    public struct MyPlatformControllerIdentifier {
        public ushort vendorId;
        public ushort productId;
    }
}

namespace Rewired {

    /// <summary>
    /// Flight pedals template
    /// </summary>
    public interface IFlightPedalsTemplate : IControllerTemplate {

        IControllerTemplateAxis leftPedal { get; }
        IControllerTemplateAxis rightPedal { get; }
        IControllerTemplateAxis slide { get; }
    }
}
