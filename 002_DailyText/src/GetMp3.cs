/*
 * Lists the audio items of a selected feed and plays one at a time. Choosing a spinner entry calls
 * GetMagazine, which fetches the feed through MyRss and clears the layout. It then adds a title,
 * publish date and button for each item, recording each button's Id against the item link in
 * _whatToPlay. A button tap either starts playback of its link through Play or, if something is
 * playing, stops it through Stop. OnPause also releases any player still held.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Util;
using Android.Webkit;
using Android.Widget;
using Android.Media;
using Java.Util;
using Android.Net;
using AndroidRss;

namespace DailyText
{
	[Activity (Label = "Download")]			
	public class GetMp3 : Activity
	{
		const string EnglishWpublic = "http://www.jw.org/apps/E_sFFZRQVNZNT?rln=E&rmn=wp&rfm=mp3";
		const string EnglishAwake   = "http://www.jw.org/apps/E_sFFZRQVNZNT?rln=E&rmn=g&rfm=mp3";
		const string EnglishWStudy  = "http://www.jw.org/apps/E_sFFZRQVNZNT?rln=E&rmn=w&rfm=mp3";

		LinearLayout _dynamicLayout;
		RssFeed _currentFeed;
		Spinner _channelTitle;

		MediaRecorder _recorder;
		MediaPlayer _player; 

		/// <summary>
		/// Maps a button's view Id to the link it plays; GetMagazine rebuilds it each time a feed
		/// is chosen.
		/// </summary>
		Dictionary <int, string> _whatToPlay;

		/// <summary>
		/// True between Play and Stop or OnPause; link_Click uses it to decide whether a tap stops
		/// or starts playback.
		/// </summary>
		bool _isPlaying;
		/// <summary>
		/// The button that started the current playback, so link_Click can restore its play icon
		/// whichever button was tapped.
		/// </summary>
		ImageButton _playingButton;
		List <ImageButton> _listOfMp3Buttons;
		string [] _channelList = new [] 
		{EnglishWpublic, 
			EnglishAwake,
			EnglishWStudy
		};

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.MyMp3);

			var channels = new [] { "Watchtower Public", "Watchtower Study", "Awake" };
			
			_dynamicLayout = FindViewById <LinearLayout>(Resource.Id.linearLayoutDynamic); 

			_channelTitle = FindViewById <Spinner> (Resource.Id.spinnerChannelTitle);
			_channelTitle.ItemSelected += _channelTitle_ItemSelected;
			// Create an adapter to describe how the items are displayed, adapters are used in several places in Android.
			// There are multiple variations of this, but this is the basic variant.
			var adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, channels);
			
			// Drop down layout style - list view with radio button
			adapter.SetDropDownViewResource (Android.Resource.Layout.SimpleSpinnerDropDownItem);
			
			// attaching data adapter to spinner
			_channelTitle.Adapter = adapter;

			_isPlaying = false;
		}

		void _channelTitle_ItemSelected (object sender, AdapterView.ItemSelectedEventArgs e)
		{
			Spinner spinner = (Spinner)sender;

			// The spinner text picks the feed; an entry not named in the cases does nothing.
			switch (spinner.SelectedItem.ToString()) {
				case "Watchtower Public": GetMagazine(EnglishWpublic); break;
				case "Watchtower Study":  GetMagazine(EnglishWStudy);  break;
				case "Awake":			     GetMagazine(EnglishAwake);    break;
			}
		}

			private void GetMagazine (string url)
			{
				MyRss rssTemp = new MyRss(url);
				_listOfMp3Buttons = new List<ImageButton>();

				_currentFeed = rssTemp.Get();

				_dynamicLayout.RemoveAllViews();

				_whatToPlay = new Dictionary<int, string>();
				int id;
				foreach (var channel in _currentFeed.Channels)
				{
					// Ids restart at 1 for each channel and count that channel's items in order,
					// so the first item's button gets Id 1 and the second gets 2.
					id = 1;
					foreach (var item in channel.Items)
					{
						
						TextView textView = new TextView(this);
						textView.SetTextAppearance(this, 16974255);
						textView.Text = item.Title;

						TextView textView2 = new TextView(this);
						textView2.SetTextAppearance(this, 16974255);
						// PubDate is parsed with the current culture's rules; a value it cannot
						// read makes DateTime.Parse throw.
						textView2.Text = DateTime.Parse (item.PubDate).ToLongDateString();

						ImageButton imageButton = new ImageButton(this);
						imageButton.SetImageResource(Resource.Drawable.ic_action_mp3);
						imageButton.LayoutParameters = new ViewGroup.LayoutParams(
							ViewGroup.LayoutParams.WrapContent,
							ViewGroup.LayoutParams.WrapContent
						);
						imageButton.Id = id;
						imageButton.Click += link_Click;
						_whatToPlay.Add(id,item.Link);
						_listOfMp3Buttons.Add(imageButton);
						id++;
						_dynamicLayout.AddView(textView);
						_dynamicLayout.AddView(textView2);
						_dynamicLayout.AddView(imageButton);
					}
				}
			}

			void link_Click (object sender, EventArgs e)
			{
				ImageButton imageButton = (ImageButton)sender;

				// While anything is playing, any button only stops playback; it does not start the
				// tapped item. The button that started the sound gets the play icon.
				if (_isPlaying) {
					Stop();
					_playingButton.SetImageResource(Android.Resource.Drawable.IcMediaPlay);
				} else {
					Play(_whatToPlay [imageButton.Id], imageButton);
				}
			}

			private void Stop() 
			{
				// Stop, Release and Dispose free the player in turn; setting _player to null lets
				// OnPause see there is nothing left to free.
				_player.Stop();
				_isPlaying = false;
				_player.Release();
				_player.Dispose(); 
				_player = null;
			}

			protected override void OnPause() {
				base.OnPause();
				_isPlaying = false;
				if (_player != null) {
					_player.Stop();
					_player.Release();
					_player.Dispose(); 
					_player = null;
				}
			}
			private void Play(string url, ImageButton imageButton)
			{
				_player = new MediaPlayer();
				_player.SetAudioStreamType(Stream.Music);
				_player.SetDataSource(this,Android.Net.Uri.Parse(url)); 
				// Prepare is the synchronous form, so the tap handler waits until the source is
				// ready before Start.
				_player.Prepare();
				_player.Start(); 
				_isPlaying = true;
				_playingButton = imageButton;
				imageButton.SetImageResource(Resource.Drawable.ic_action_stop);
			}
		}
	}
