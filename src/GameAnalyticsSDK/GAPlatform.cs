/*
 * Platform codes; the general enum uses zero for None, while the sign-up enum starts iOS at zero.
 */
namespace GameAnalyticsSDK
{
    public enum GAPlatform
    {
        None = 0,
        iOS = 1,
        Android = 2
    }

    public enum GAPlatformSignUp
    {
        iOS = 0,
        Android = 1
    }
}
