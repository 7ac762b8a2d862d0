namespace Wotd.Shared.Interfaces
{
    // Imported by SpecialWord; nothing in it is used yet.
    internal interface ISharedInterfaces
    {
    }
}
