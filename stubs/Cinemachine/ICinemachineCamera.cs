// Stand-in for Cinemachine.ICinemachineCamera (Cinemachine package): what the brain knows of a camera it
// can make live.
namespace Cinemachine
{
    public interface ICinemachineCamera
    {
    }
}
