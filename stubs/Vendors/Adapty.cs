// Stand-in for the Adapty billing SDK (XamarinAdaptySDK): a store that answers unpaid; only a test may set it paid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Vendors;

namespace XamarinAdaptySDK
{
    public interface ICrossAdapty
    {
        /// <summary>The store's products for the given vendor product ids (ids only: no store catalogue stands behind them).</summary>
        Task<IReadOnlyList<AdaptyProduct>> GetProductsAsync(IEnumerable<string> vendorProductIds);

        Task<AdaptyProfile> GetProfileAsync();

        /// <summary>Never grants access: the attempt ends cancelled.</summary>
        Task<AdaptyPurchaseResult> MakePurchaseAsync(AdaptyProduct product);

        /// <summary>The profile after restoring: no active access unless a test set it paid.</summary>
        Task<AdaptyProfile> RestorePurchasesAsync();
    }

    public class AdaptyProduct
    {
        public string VendorProductId { get; set; }
    }

    public class AdaptyAccessLevel
    {
        public string Id { get; set; }
        public bool IsActive { get; set; }
        public string VendorProductId { get; set; }
        public DateTime? ExpiresAt { get; set; }
    }

    public class AdaptyProfile
    {
        public string ProfileId { get; set; }
        public IReadOnlyDictionary<string, AdaptyAccessLevel> AccessLevels { get; set; } = new Dictionary<string, AdaptyAccessLevel>();
        public bool HasActiveSubscription => AccessLevels.Values.Any(a => a.IsActive);
        public IReadOnlyList<string> ActiveSubscriptionProductIds => AccessLevels.Values.Where(a => a.IsActive).Select(a => a.VendorProductId).ToList();
    }

    public class AdaptyError
    {
        public const int PaymentCancelled = 2;
        public int Code { get; set; }
        public string Message { get; set; }
    }

    public class AdaptyPurchaseResult
    {
        public AdaptyError Error { get; set; }
        public AdaptyProfile Profile { get; set; }
    }

    public static class CrossAdapty
    {
        static readonly PerDevice<Implementation> current = new PerDevice<Implementation>();

        public static ICrossAdapty Current => current.Value;

        /// <summary>
        /// FOR TESTS ONLY: on the current device, the profile shows an active "premium" access for productId
        /// (null: unpaid again). Every device starts unpaid.
        /// </summary>
        public static void SetPaidForTest(string productId) => current.Value.PaidProductId = productId;

        sealed class Implementation : ICrossAdapty
        {
            readonly string profileId = Guid.NewGuid().ToString();
            internal volatile string PaidProductId;

            public Task<IReadOnlyList<AdaptyProduct>> GetProductsAsync(IEnumerable<string> vendorProductIds) =>
                Task.FromResult<IReadOnlyList<AdaptyProduct>>((vendorProductIds ?? Enumerable.Empty<string>())
                    .Where(id => !string.IsNullOrEmpty(id)).Distinct().Select(id => new AdaptyProduct { VendorProductId = id }).ToList());

            public Task<AdaptyProfile> GetProfileAsync() => Task.FromResult(Profile());

            public Task<AdaptyPurchaseResult> MakePurchaseAsync(AdaptyProduct product)
            {
                Device.Log("Adapty", "purchase " + product?.VendorProductId + ": cancelled");
                return Task.FromResult(new AdaptyPurchaseResult
                {
                    Error = new AdaptyError { Code = AdaptyError.PaymentCancelled, Message = "Payment cancelled" },
                    Profile = Profile()
                });
            }

            public Task<AdaptyProfile> RestorePurchasesAsync()
            {
                var profile = Profile();
                Device.Log("Adapty", "restore: " + (profile.HasActiveSubscription ? "active access" : "no active access"));
                return Task.FromResult(profile);
            }

            AdaptyProfile Profile()
            {
                var paid = PaidProductId;
                var levels = new Dictionary<string, AdaptyAccessLevel>();
                if (paid != null)
                    levels["premium"] = new AdaptyAccessLevel { Id = "premium", IsActive = true, VendorProductId = paid, ExpiresAt = DateTime.UtcNow.AddDays(30) };
                return new AdaptyProfile { ProfileId = profileId, AccessLevels = levels };
            }
        }
    }
}
