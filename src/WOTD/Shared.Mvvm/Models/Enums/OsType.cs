/*
 * Operating system code, with Android, valued 1, as its only member.
 */
namespace WOTD.Shared.Mvvm.Models.Enums
{
    public enum OsType
    {
        Android = 1
    }
}
