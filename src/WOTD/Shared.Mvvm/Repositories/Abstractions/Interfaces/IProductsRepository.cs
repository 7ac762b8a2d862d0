/*
 * The source of the subscription offer, which App registers as a singleton.
 */
using WOTD.Shared.Mvvm.Api.Models;

namespace WOTD.Shared.Mvvm.Repositories.Abstractions.Interfaces
{
    public interface IProductsRepository
    {
        ProductContainer GetProductContainer();
    }
}
