using System.Threading.Tasks;
using WOTD.Shared.Mvvm.Api.Models;

namespace WOTD.Shared.Mvvm.Services.Payments.Abstractions.Interfaces
{
    /// <summary>
    /// Store purchases; each call answers with the product of the active subscription, or null for none.
    /// </summary>
    public interface IStoreProductsProvider
    {
        Task<Product> GetActiveProductAsync();
        Task<Product> SubscribeAsync(Product product);
        Task<Product> RestoreAsync();
    }
}
