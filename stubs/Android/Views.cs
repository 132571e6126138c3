// Stand-in for Android's Android.Views, Android.Widget and Android.Graphics (Android can't run here): views keep their
// text, visibility, drawable and events; layouts are built from the app's own layout files; a canvas records what was
// drawn (bitmap, text, position, colour) and draws no pixels: the renderer is not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8
	}

	public class View : Java.Lang.Object
	{
		internal int LayoutWidth;
		internal int LayoutHeight;
		internal List<string> Drawn;

		public View(Context context)
		{
			Context = context;
		}

		public View(Context context, IAttributeSet attrs) : this(context)
		{
			if (attrs is AttributeSet set)
			{
				Id = set.Id;
				Visibility = set["visibility"] == "gone" ? ViewStates.Gone : set["visibility"] == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
				LayoutWidth = set.Dp("layout_width");
				LayoutHeight = set.Dp("layout_height");
			}
		}

		public event EventHandler Click;
		public event EventHandler<LayoutChangeEventArgs> LayoutChange;

		public Context Context { get; }
		public int Id { get; set; }
		public ViewStates Visibility { get; set; }
		public int Width { get; internal set; }
		public int Height { get; internal set; }

		public Resources Resources
		{
			get { return Context.Resources; }
		}

		public View FindViewById(int id)
		{
			return Tree().FirstOrDefault(v => v.Id == id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		/// <summary>
		/// Always reports success and moves no focus, whereas Android returns false when the view
		/// cannot take focus.
		/// </summary>
		public bool RequestFocus()
		{
			return true;
		}

		/// <summary>
		/// Redraws at once on the calling thread, under the phone's UI lock, and replaces Drawn;
		/// Android only marks the view and calls OnDraw later.
		/// </summary>
		public void Invalidate()
		{
			lock (Context.Phone.UiLock)
				Draw();
		}

		protected internal virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
		{
		}

		protected internal virtual void OnDraw(Canvas canvas)
		{
		}

		public virtual bool OnTouchEvent(MotionEvent e)
		{
			return false;
		}

		internal void Draw()
		{
			var canvas = new Canvas(Width, Height);
			OnDraw(canvas);
			Drawn = canvas.Drawn;
		}

		internal void PerformClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
		}

		internal void Laid()
		{
			LayoutChange?.Invoke(this, new LayoutChangeEventArgs());
		}

		internal virtual IEnumerable<View> Tree()
		{
			yield return this;
		}

		public class LayoutChangeEventArgs : EventArgs
		{
		}
	}

	public class ViewGroup : View
	{
		internal readonly List<View> Children = new List<View>();

		public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public void AddView(View child)
		{
			Children.Add(child);
		}

		internal override IEnumerable<View> Tree()
		{
			return new View[] { this }.Concat(Children.SelectMany(c => c.Tree()));
		}

		public class LayoutParams : Java.Lang.Object
		{
			public const int WrapContent = -2;
		}
	}

	/// <summary>The attributes of a layout element, resources resolved.</summary>
	internal class AttributeSet : IAttributeSet
	{
		readonly XElement element;
		readonly Phone phone;

		internal AttributeSet(XElement element, Phone phone)
		{
			this.element = element;
			this.phone = phone;
		}

		internal string this[string name]
		{
			get
			{
				string value = (string)element.Attributes().FirstOrDefault(a => a.Name.LocalName == name);
				return value != null && value.StartsWith("@string/") ? phone.Text(value.Substring(8)) : value;
			}
		}

		internal int Id
		{
			get { return this["id"] is string id ? phone.Id("Id", id.Substring(id.IndexOf('/') + 1)) : 0; }
		}

		internal int Dp(string name)
		{
			return this[name] is string value && value.EndsWith("dp") ? int.Parse(value.Substring(0, value.Length - 2)) : 0;
		}
	}

	public class LayoutInflater : Java.Lang.Object
	{
		readonly Context context;

		internal LayoutInflater(Context context)
		{
			this.context = context;
		}

		public View Inflate(int resource, ViewGroup root)
		{
			return Inflate(resource, root, root != null);
		}

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			View view = Build(XElement.Load(context.Phone.File("Layout", resource, ".axml")));
			if (root != null && attachToRoot)
			{
				root.AddView(view);
				return root;
			}
			return view;
		}

		/// <summary>A view of the element's type (custom views by full class name) through its (Context, IAttributeSet) constructor.</summary>
		View Build(XElement element)
		{
			string name = element.Name.LocalName;
			Type type = name.Contains('.')
				? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null)
				: typeof(View).Assembly.GetType("Android.Widget." + name) ?? typeof(View).Assembly.GetType("Android.Views." + name);
			var view = (View)Activator.CreateInstance(type, context, new AttributeSet(element, context.Phone));
			foreach (XElement child in element.Elements())
				((ViewGroup)view).AddView(Build(child));
			return view;
		}
	}

	public class Window : Java.Lang.Object
	{
		internal WindowManagerFlags Flags;

		public void AddFlags(WindowManagerFlags flags)
		{
			Flags |= flags;
		}

		/// <summary>
		/// Always true and changes nothing, whereas Android throws once content has been set.
		/// </summary>
		public bool RequestFeature(WindowFeatures featureId)
		{
			return true;
		}

		/// <summary>
		/// Ignored, as is SetBackgroundDrawable below: the window keeps no size or background.
		/// </summary>
		public void SetLayout(int width, int height)
		{
		}

		public void SetBackgroundDrawable(Drawable drawable)
		{
		}
	}

	[Flags]
	public enum WindowManagerFlags
	{
		KeepScreenOn = 128,
		Fullscreen = 1024
	}

	public enum WindowFeatures
	{
		NoTitle = 1
	}

	[Flags]
	public enum MotionEventActions
	{
		Down = 0,
		Mask = 255
	}

	public class MotionEvent : Java.Lang.Object
	{
		readonly float x;
		readonly float y;

		internal MotionEvent(MotionEventActions action, float x, float y)
		{
			Action = action;
			this.x = x;
			this.y = y;
		}

		public MotionEventActions Action { get; }

		public float GetX()
		{
			return x;
		}

		public float GetY()
		{
			return y;
		}
	}

	public class KeyEvent : Java.Lang.Object
	{
	}

	public interface IMenuItem
	{
		int ItemId { get; }
		string TitleFormatted { get; }
	}

	public class SurfaceView : View
	{
		internal readonly SurfaceHolder Surface;

		public SurfaceView(Context context) : base(context)
		{
			Surface = new SurfaceHolder(this);
		}

		public SurfaceView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Surface = new SurfaceHolder(this);
		}

		public ISurfaceHolder Holder
		{
			get { return Surface; }
		}
	}

	public interface ISurfaceHolder
	{
		void AddCallback(ISurfaceHolderCallback callback);
		void SetType(SurfaceType type);
	}

	public interface ISurfaceHolderCallback
	{
		void SurfaceCreated(ISurfaceHolder holder);
		void SurfaceChanged(ISurfaceHolder holder, Format format, int width, int height);
		void SurfaceDestroyed(ISurfaceHolder holder);
	}

	public enum SurfaceType
	{
		PushBuffers = 3
	}

	internal class SurfaceHolder : ISurfaceHolder
	{
		readonly SurfaceView view;
		readonly List<ISurfaceHolderCallback> callbacks = new List<ISurfaceHolderCallback>();
		bool created;

		internal SurfaceHolder(SurfaceView view)
		{
			this.view = view;
		}

		public void AddCallback(ISurfaceHolderCallback callback)
		{
			callbacks.Add(callback);
		}

		public void SetType(SurfaceType type)
		{
		}

		internal void Created(bool created)
		{
			if (this.created == created)
				return;
			this.created = created;
			foreach (ISurfaceHolderCallback callback in callbacks)
			{
				if (created)
				{
					callback.SurfaceCreated(this);
					callback.SurfaceChanged(this, Format.Rgba8888, view.Width, view.Height);
				}
				else
					callback.SurfaceDestroyed(this);
			}
		}
	}

	public interface IWindowManager
	{
		Display DefaultDisplay { get; }
	}

	internal class WindowManager : Java.Lang.Object, IWindowManager
	{
		readonly Phone phone;

		internal WindowManager(Phone phone)
		{
			this.phone = phone;
		}

		public Display DefaultDisplay
		{
			get { return new Display(phone); }
		}
	}

	public class Display : Java.Lang.Object
	{
		readonly Phone phone;

		internal Display(Phone phone)
		{
			this.phone = phone;
		}

		public int Width
		{
			get { return phone.ScreenWidth; }
		}

		public int Height
		{
			get { return phone.ScreenHeight; }
		}

		public void GetSize(Point outSize)
		{
			outSize.X = Width;
			outSize.Y = Height;
		}
	}
}

namespace Android.Views.Animations
{
	public class Animation : Java.Lang.Object
	{
	}
}

namespace Android.Views.InputMethods
{
	public class InputMethodManager : Java.Lang.Object
	{
		/// <summary>
		/// No keyboard appears and the result is always true; Android returns false when the
		/// request is not carried out.
		/// </summary>
		public bool ShowSoftInput(View view, ShowFlags flags)
		{
			return true;
		}
	}

	public enum ShowFlags
	{
		Implicit = 1
	}

	public enum ImeAction
	{
		Done = 6
	}
}

namespace Android.Widget
{
	public class TextView : View
	{
		IOnEditorActionListener editorActionListener;

		public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Text = (attrs as AttributeSet)?["text"] ?? "";
		}

		public string Text { get; set; }

		/// <summary>
		/// The buffer type is ignored.
		/// </summary>
		public void SetText(string text, BufferType type)
		{
			Text = text;
		}

		public void SetOnEditorActionListener(IOnEditorActionListener l)
		{
			editorActionListener = l;
		}

		internal void EditorAction(ImeAction action)
		{
			editorActionListener?.OnEditorAction(this, action, null);
		}

		public interface IOnEditorActionListener
		{
			bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e);
		}

		public enum BufferType
		{
			Normal = 0
		}
	}

	public class EditText : TextView
	{
		public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		/// <summary>
		/// Does nothing: no cursor position is kept.
		/// </summary>
		public void SetSelection(int index)
		{
		}
	}

	public class Button : TextView
	{
		public Button(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class ImageView : View
	{
		public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public Drawable Drawable { get; private set; }

		public void SetImageDrawable(Drawable drawable)
		{
			Drawable = drawable;
		}
	}

	public class ImageButton : ImageView
	{
		public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class ProgressBar : View
	{
		public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class AdapterView : ViewGroup
	{
		public AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public event EventHandler<ItemClickEventArgs> ItemClick;

		internal void PerformItemClick(int position)
		{
			ItemClick?.Invoke(this, new ItemClickEventArgs(this, Children[position], position, position));
		}

		public class ItemClickEventArgs : EventArgs
		{
			/// <summary>
			/// Only the position is kept; the parent, row view and id are dropped, where Android's
			/// arguments expose all four.
			/// </summary>
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
			{
				Position = position;
			}

			public int Position { get; }
		}
	}

	public class ListView : AdapterView
	{
		BaseAdapter adapter;

		public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		/// <summary>The list shows a row of the adapter's for each of its items.</summary>
		public BaseAdapter Adapter
		{
			get
			{
				return adapter;
			}
			// A null adapter throws here, though Android accepts one and shows an empty list.
			set
			{
				adapter = value;
				adapter.Changed += Fill;
				Fill();
			}
		}

		/// <summary>
		/// Builds a row for every item at once and always passes a null convertView, so no row is
		/// reused; Android builds only the rows on screen.
		/// </summary>
		void Fill()
		{
			Children.Clear();
			for (int i = 0; i < adapter.Count; i++)
				AddView(adapter.GetView(i, null, this));
		}
	}

	public abstract class BaseAdapter : Java.Lang.Object
	{
		internal event Action Changed;

		public abstract int Count { get; }

		public abstract Java.Lang.Object GetItem(int position);

		public abstract long GetItemId(int position);

		public abstract View GetView(int position, View convertView, ViewGroup parent);

		public void NotifyDataSetChanged()
		{
			Changed?.Invoke();
		}
	}

	public enum ToastLength
	{
		Short = 0,
		Long = 1
	}

	public class Toast : Java.Lang.Object
	{
		readonly Context context;
		readonly string text;

		Toast(Context context, string text)
		{
			this.context = context;
			this.text = text;
		}

		/// <summary>
		/// The duration is ignored; the phone gets the text only when Show is called.
		/// </summary>
		public static Toast MakeText(Context context, string text, ToastLength duration)
		{
			return new Toast(context, text);
		}

		public void Show()
		{
			context.Phone.Toast(text);
		}
	}

	public class PopupMenu : Java.Lang.Object
	{
		internal readonly Context Context;
		internal readonly List<IMenuItem> Items = new List<IMenuItem>();

		/// <summary>
		/// The anchor view is ignored.
		/// </summary>
		public PopupMenu(Context context, View anchor)
		{
			Context = context;
		}

		public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
		public event EventHandler<DismissEventArgs> DismissEvent;

		public void Inflate(int menuRes)
		{
			Phone phone = Context.Phone;
			foreach (XElement item in XElement.Load(phone.File("Menu", menuRes, ".xml")).Elements("item"))
			{
				var attributes = new AttributeSet(item, phone);
				Items.Add(new MenuItem { ItemId = attributes.Id, TitleFormatted = attributes["title"] });
			}
		}

		public void Show()
		{
			Context.Phone.ShowMenu(this);
		}

		public void Dismiss()
		{
			Context.Phone.DismissMenu(this);
			DismissEvent?.Invoke(this, new DismissEventArgs());
		}

		internal void Select(int itemId)
		{
			IMenuItem item = Items.First(i => i.ItemId == itemId);
			Dismiss();
			MenuItemClick?.Invoke(this, new MenuItemClickEventArgs(item));
		}

		class MenuItem : IMenuItem
		{
			public int ItemId { get; set; }
			public string TitleFormatted { get; set; }
		}

		public class MenuItemClickEventArgs : EventArgs
		{
			public MenuItemClickEventArgs(IMenuItem item)
			{
				Item = item;
			}

			public IMenuItem Item { get; }
		}

		public class DismissEventArgs : EventArgs
		{
		}
	}
}

namespace Android.Graphics
{
	public class Bitmap : Java.Lang.Object
	{
		readonly string name;
		string colour;

		internal Bitmap(string name, int width, int height)
		{
			this.name = name;
			Width = width;
			Height = height;
		}

		public int Width { get; }
		public int Height { get; }

		/// <summary>
		/// Only the name, size and recorded colour carry over; the filter flag is ignored.
		/// </summary>
		public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
		{
			return new Bitmap(src.name, dstWidth, dstHeight) { colour = src.colour };
		}

		/// <summary>A bitmap of the PNG's size and first pixel's colour, read from its header and image data; null if it is no PNG.</summary>
		internal static Bitmap Read(string name, Stream png)
		{
			var bytes = new MemoryStream();
			png.CopyTo(bytes);
			byte[] data = bytes.ToArray();
			if (data.Length < 33 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
				return null;
			var bitmap = new Bitmap(name, BigEndian(data, 16), BigEndian(data, 20));
			for (int at = 8; at + 8 <= data.Length; at += 12 + BigEndian(data, at))
				if (Encoding.ASCII.GetString(data, at + 4, 4) == "IDAT")
				{
					var pixel = new byte[5];
					using (var zlib = new ZLibStream(new MemoryStream(data, at + 8, BigEndian(data, at)), CompressionMode.Decompress))
						zlib.ReadAtLeast(pixel, pixel.Length, false);
					bitmap.colour = "#" + BitConverter.ToString(pixel, 1, data[25] == 6 ? 4 : 3).Replace("-", "");
					break;
				}
			return bitmap;
		}

		static int BigEndian(byte[] data, int at)
		{
			return (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
		}

		public override string ToString()
		{
			return (name == null ? "" : name + " ") + Width + "x" + Height + (colour == null ? "" : " " + colour);
		}
	}

	public static class BitmapFactory
	{
		public static Bitmap DecodeResource(Resources res, int id)
		{
			using (FileStream png = File.OpenRead(res.Phone.File("Drawable", id, ".png")))
				return Bitmap.Read(res.Phone.Name("Drawable", id), png);
		}
	}

	public class Canvas : Java.Lang.Object
	{
		internal readonly List<string> Drawn = new List<string>();

		internal Canvas(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public int Width { get; }
		public int Height { get; }

		public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
		{
			Drawn.Add("bitmap " + bitmap + " at " + left + "," + top);
		}

		public void DrawText(string text, float x, float y, Paint paint)
		{
			if (text == null)
				throw new ArgumentNullException(nameof(text), "no text to draw");
			Drawn.Add("text \"" + text + "\" at " + x + "," + y + " " + paint.Color);
		}
	}

	public class Paint : Java.Lang.Object
	{
		public bool AntiAlias { get; set; }
		public Color Color { get; set; }
		public float TextSize { get; set; }
		internal Typeface Typeface;

		public Typeface SetTypeface(Typeface typeface)
		{
			Typeface = typeface;
			return typeface;
		}
	}

	public class Typeface : Java.Lang.Object
	{
		public static readonly Typeface DefaultBold = new Typeface();
	}

	public struct Color
	{
		readonly uint argb;

		public Color(uint argb)
		{
			this.argb = argb;
		}

		public static Color White
		{
			get { return new Color(0xFFFFFFFF); }
		}

		public static Color Transparent
		{
			get { return new Color(0); }
		}

		/// <summary>
		/// Reads only hexadecimal digits, with the leading # optional, and a 7-character string
		/// gets an opaque alpha. Android also accepts colour names such as red, which throw a
		/// FormatException here.
		/// </summary>
		public static Color ParseColor(string colorString)
		{
			uint value = Convert.ToUInt32(colorString.TrimStart('#'), 16);
			return new Color(colorString.Length == 7 ? 0xFF000000 | value : value);
		}

		public override string ToString()
		{
			return "#" + argb.ToString("X8");
		}
	}

	public class Point : Java.Lang.Object
	{
		public int X;
		public int Y;
	}

	public enum Format
	{
		Rgba8888 = 1
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		/// <summary>
		/// Only PNGs are recognised and any other stream gives null, whereas Android also decodes
		/// formats such as JPEG.
		/// </summary>
		public static Drawable CreateFromStream(Stream @is, string srcName)
		{
			Bitmap bitmap = Bitmap.Read(srcName, @is);
			return bitmap == null ? null : new BitmapDrawable(bitmap);
		}
	}

	public class BitmapDrawable : Drawable
	{
		internal BitmapDrawable(Bitmap bitmap)
		{
			Bitmap = bitmap;
		}

		public Bitmap Bitmap { get; }

		public override string ToString()
		{
			return Bitmap.ToString();
		}
	}

	public class ColorDrawable : Drawable
	{
		/// <summary>
		/// The colour is ignored and not kept.
		/// </summary>
		public ColorDrawable(Color color)
		{
		}
	}
}
