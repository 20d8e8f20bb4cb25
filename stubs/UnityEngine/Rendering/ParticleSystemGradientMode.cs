// Stand-in for UnityEngine.ParticleSystemGradientMode (Unity engine): what a ParticleSystem.MinMaxGradient holds.
namespace UnityEngine
{
    public enum ParticleSystemGradientMode
    {
        Color = 0,
        Gradient = 1,
        TwoColors = 2,
        TwoGradients = 3,
        RandomColor = 4,
    }
}
