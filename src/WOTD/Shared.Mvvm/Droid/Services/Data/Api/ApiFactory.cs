namespace WOTD.Shared.Mvvm.Droid.Services.Data.Api
{
    /// <summary>
    /// Imported statically by the shared constants; the app reaches its APIs through WebAPIService.
    /// </summary>
    public static class ApiFactory
    {
    }
}
