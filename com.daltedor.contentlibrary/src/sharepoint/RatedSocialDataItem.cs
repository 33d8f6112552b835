/*
 * Holds one item's access URL and average rating, and reads or writes the current user's personal
 * rating for that URL through the social data service given to the constructor. Without a service,
 * reads return 0 and writes do nothing.
 */
using System;
using com.daltedor.sharepoint.services;

namespace com.daltedor.contentlibrary.sharepoint
{
  internal class RatedSocialDataItem : RatedSocialData
  {
    private readonly SharePointConnection.SocialDataService _socialDataService;
    private readonly string _accessUrl;
    private readonly double _rating;

    internal RatedSocialDataItem(SharePointConnection.SocialDataService socialDataService, string accessUrl, Double rating)
    {
      _socialDataService = socialDataService;
      _accessUrl = accessUrl;
      _rating = rating;
    }
    public double getAverageRating()
    {
      return _rating;
    }

    public int getPersonalRating()
    {
      if (_socialDataService == null) return 0;

      // The personal rating is fetched again on every call, keyed by the stored access URL.
      var srd = _socialDataService.GetRatingOnUrl(_accessUrl);
      return srd.Rating;
    }

    public void setPersonalRating(int rating)
    {
      if (_socialDataService != null)
        _socialDataService.SetRating(_accessUrl, rating, String.Empty, null);
    }

    public string getAccessUrl()
    {
      return _accessUrl;
    }
  }
}
