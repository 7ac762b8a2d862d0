namespace WOTD.Shared.Mvvm.Utils.Abstractions
{
    /// <summary>
    /// App and device details as plain text, e.g. for the body of a support mail.
    /// </summary>
    public interface IDeviceConfiguration
    {
        string StringValue { get; }
    }
}
