/*
 * Interface for a passive reward that can be earned, validated and refreshed.
 */
namespace ObmeRix.Data
{
    public interface IRewardForPassive
    {
        void Earn();

        void Validate();

        void Refresh();
    }
}
