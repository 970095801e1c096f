// Stand-in for Android's Android.Views and Android.Widget (Mono.Android): views that keep their
// text, image, children and selection, raise their events when the phone asks, and draw nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Android.Views
{
	public class View
	{
		public View (Context context)
		{
		}

		public int Id { get; set; } = -1;

		public ViewGroup.LayoutParams LayoutParameters { get; set; }

		public event EventHandler Click;

		public bool PerformClick ()
		{
			if (Click == null)
				return false;
			Click (this, EventArgs.Empty);
			return true;
		}

		/// <summary>
		/// Not an Android member: what the view shows, for the start and the tests.
		/// </summary>
		public virtual string Shown { get { return null; } }
	}

	public class ViewGroup : View
	{
		public readonly List<View> Children = new List<View> ();

		public ViewGroup (Context context) : base (context)
		{
		}

		public void AddView (View child)
		{
			Children.Add (child);
		}

		public void RemoveAllViews ()
		{
			Children.Clear ();
		}

		public class LayoutParams
		{
			public const int WrapContent = -2;

			/// <summary>
			/// Width and height are dropped here. Android's ViewGroup.LayoutParams keeps them in
			/// its width and height fields.
			/// </summary>
			public LayoutParams (int width, int height)
			{
			}
		}
	}

	public interface IMenu
	{
	}

	public interface IMenuItem
	{
		int ItemId { get; }
	}

	class Menu : IMenu
	{
		public readonly List<IMenuItem> Items = new List<IMenuItem> ();
	}

	class MenuItem : IMenuItem
	{
		public int ItemId { get; set; }
	}

	public class MenuInflater
	{
		public void Inflate (int menuRes, IMenu menu)
		{
			foreach (var item in Phone.Xml ("Menu", menuRes, ".xml").Elements ("item"))
				((Menu)menu).Items.Add (new MenuItem { ItemId = Phone.Number ("Id", Phone.Attribute (item, "id")) });
		}
	}
}

namespace Android.Widget
{
	using Android.Views;

	public class TextView : View
	{
		public TextView (Context context) : base (context)
		{
		}

		public string Text { get; set; }

		/// <summary>
		/// An empty body in this stub, so the style resource is never applied. Android sets the
		/// text's look from it.
		/// </summary>
		public void SetTextAppearance (Context context, int resId)
		{
		}

		public override string Shown { get { return Text; } }
	}

	public class Button : TextView
	{
		public Button (Context context) : base (context)
		{
		}
	}

	public class ImageButton : View
	{
		int _image;

		public ImageButton (Context context) : base (context)
		{
		}

		public void SetImageResource (int resId)
		{
			_image = resId;
		}

		public override string Shown { get { return _image == 0 ? null : Phone.Names ("Drawable") [_image]; } }
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout (Context context) : base (context)
		{
		}
	}

	public class AdapterView : ViewGroup
	{
		public AdapterView (Context context) : base (context)
		{
		}

		public class ItemSelectedEventArgs : EventArgs
		{
		}
	}

	public class Spinner : AdapterView
	{
		ArrayAdapter _adapter;
		int _position;

		public Spinner (Context context) : base (context)
		{
		}

		public event EventHandler<ItemSelectedEventArgs> ItemSelected;

		/// <summary>
		/// Setting the adapter selects its first item, as Android does once the spinner is laid out.
		/// </summary>
		public ArrayAdapter Adapter {
			get { return _adapter; }
			set {
				_adapter = value;
				_position = -1;
				SetSelection (0);
			}
		}

		public object SelectedItem { get { return _adapter.Items [_position]; } }

		public void SetSelection (int position)
		{
			if (position == _position)
				return;
			_position = position;
			if (ItemSelected != null)
				ItemSelected (this, new ItemSelectedEventArgs ());
		}

		public override string Shown { get { return _adapter == null ? null : SelectedItem.ToString (); } }
	}

	public class ArrayAdapter
	{
		internal IList Items;
	}

	public class ArrayAdapter<T> : ArrayAdapter
	{
		/// <summary>
		/// The context and item layout are ignored here. Android inflates each item's view from
		/// textViewResourceId.
		/// </summary>
		public ArrayAdapter (Context context, int textViewResourceId, T [] objects)
		{
			Items = objects;
		}

		public void SetDropDownViewResource (int resource)
		{
		}
	}
}
