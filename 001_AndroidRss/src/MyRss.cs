/*
 * Fetches a feed with RestSharp and returns it deserialized into RssFeed, whose Channels hold
 * Items with title, date and link as text. Each MyRss keeps one client built from the feed URL,
 * and every Get call sends a new GET through it.
 */
using System.Collections.Generic;
using System.Net;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

using RestSharp;

namespace AndroidRss
{
    public class MyRss
    {
        private RestClient _client;

        public string FeedUrl { get; set; }

        public MyRss(string feedUrl)
        {
            _client = new RestClient(feedUrl);
            FeedUrl = feedUrl;
        }

        public RssFeed Get()
        {
            var request = new RestRequest { Method = Method.GET, Resource = FeedUrl };
            IRestResponse<RssFeed> response = _client.Execute<RssFeed>(request);
            // Failure becomes a WebException whose message falls back to the status description
            // when no error message is set.
            if (!response.IsSuccessful)
                throw new WebException(response.ErrorMessage ?? response.StatusDescription, response.ErrorException);

            // Data is whatever RestSharp deserialized into RssFeed, through the setters of
            // Channels, Items and the Item fields.
            return response.Data;
        }
    }

    public class Channel
    {
        public List<Item> Items { get; set; }
    }

    public class Item
    {
        public string Title { get; set; }
        /// <summary>
        /// Kept as a string, so the date text is never parsed.
        /// </summary>
        public string PubDate { get; set; }
        public string Link { get; set; }
    }

    public class RssFeed
    {
        public List<Channel> Channels { get; set; }

        public RssFeed()
        {
        }
    }
}
