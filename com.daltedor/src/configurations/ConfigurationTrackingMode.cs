/*
 * Names three tracking modes; in declaration order Allow, UsageOnly and NotAllowed have underlying
 * values 0, 1 and 2.
 */
namespace com.daltedor.configurations
{
    public enum ConfigurationTrackingMode
    {
        Allow, UsageOnly, NotAllowed
    }
}
