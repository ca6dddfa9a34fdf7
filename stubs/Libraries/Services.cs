// Stand-ins for the advertising service (a banner that prints when it is shown or hidden) and the
// analytics service (prints each event's name and parameters as JSON). Neither reaches a network.
using System.Collections.Generic;
using System.Text.Json;
using Advertising.Enums;
using UnityEngine;

namespace Advertising.Enums
{
    public enum BannerPosition
    {
        HorizontalBottomCenter
    }
}

namespace Advertising
{
    public class AdvertiseManager
    {
        public AdvertiseController Controller { get; } = new AdvertiseController();
    }

    public class AdvertiseController
    {
        private readonly Banner _banner = new Banner();

        public Banner Banner() => _banner;
    }

    public class Banner
    {
        public void Show(BannerPosition position, int id) => Debug.Log($"banner shown at {position}");

        public void Hide() => Debug.Log("banner hidden");
    }
}

public static class AnalyticsSingle
{
    public static AnalyticsController Controller { get; } = new AnalyticsController();
}

public class AnalyticsController
{
    public void SendEvent(string name, Dictionary<string, object> parameters)
    {
        Debug.Log($"event {name} {JsonSerializer.Serialize(parameters)}");
    }
}
