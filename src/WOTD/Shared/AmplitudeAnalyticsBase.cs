/*
 * Base analytics hooks whose property, event and error methods are empty virtuals for subclasses
 * to override; only ReportPurchase does work, logging revenue to Amplitude.
 */
using System;
using Uniforms.Amplitude;

#nullable enable

namespace WOTD.Shared;

public class AmplitudeAnalyticsBase
{
    public virtual void SetUserProperties(object properties, bool replace = false)
    {
    }

    public virtual void ReportNewEvent(string eventName, object? properties = null)
    {
    }

    public virtual void ReportError(Exception exception)
    {
    }

    public virtual void ReportPurchase(
        string productId,
        string currency,
        double price) =>
        Amplitude.Instance.LogRevenue(productId,
            1,
            price,
            null);
}
