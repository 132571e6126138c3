// Stand-in for Android's Android.App and Android.Support.V4.App (Android can't run here): activities, dialogs and
// dialog fragments, with the members the app calls. The host's side (Android.Host.Phone) runs their lifecycle.
using System;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
	}

	public enum Result
	{
		Canceled = 0,
		Ok = -1
	}

	public class Application : Context
	{
		public static Context Context
		{
			get { return Phone.Current.Application; }
		}
	}

	public class Activity : Context
	{
		internal Activity Caller;
		internal int RequestCode = -1;
		internal Result ResultCode = Result.Canceled;
		internal Intent ResultData;
		internal bool Resumed;
		internal bool Stopped;
		internal View Content;

		public Intent Intent { get; set; }
		public Window Window { get; } = new Window();

		public Application Application
		{
			get { return Phone.Application; }
		}

		public LayoutInflater LayoutInflater
		{
			get { return new LayoutInflater(this); }
		}

		internal void Attach(Phone phone, Intent intent, Activity caller, int requestCode)
		{
			Phone = phone;
			Intent = intent;
			Caller = caller;
			RequestCode = requestCode;
		}

		protected internal virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		protected internal virtual void OnStart()
		{
		}

		protected internal virtual void OnRestart()
		{
		}

		protected internal virtual void OnResume()
		{
		}

		protected internal virtual void OnPause()
		{
		}

		protected internal virtual void OnStop()
		{
		}

		protected internal virtual void OnDestroy()
		{
		}

		protected internal virtual void OnSaveInstanceState(Bundle outState)
		{
		}

		protected internal virtual void OnRestoreInstanceState(Bundle savedInstanceState)
		{
		}

		protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
		}

		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
		{
		}

		public virtual void OnConfigurationChanged(Configuration newConfig)
		{
		}

		public virtual void OnBackPressed()
		{
			Finish();
		}

		public void SetContentView(int layoutResID)
		{
			Content = LayoutInflater.Inflate(layoutResID, null);
		}

		public View FindViewById(int id)
		{
			return Content?.FindViewById(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		public bool RequestWindowFeature(WindowFeatures featureId)
		{
			return Window.RequestFeature(featureId);
		}

		public void RunOnUiThread(Action action)
		{
			// Runs the action at once on the calling thread while holding the phone's UI lock,
			// unlike Android, which posts it to the main thread's queue when called from any other
			// thread.
			lock (Phone.UiLock)
				action();
		}

		public void StartActivity(Intent intent)
		{
			Phone.Start(this, intent, -1);
		}

		public void StartActivity(Type type)
		{
			StartActivity(new Intent(this, type));
		}

		public void StartActivityForResult(Intent intent, int requestCode)
		{
			Phone.Start(this, intent, requestCode);
		}

		public void SetResult(Result resultCode, Intent data)
		{
			ResultCode = resultCode;
			ResultData = data;
		}

		public void Finish()
		{
			Phone.Finish(this);
		}

		public void RequestPermissions(string[] permissions, int requestCode)
		{
			Phone.RequestPermissions(this, permissions, requestCode);
		}
	}

	public class Dialog : Java.Lang.Object
	{
		internal readonly Context Context;
		internal string Title;
		internal string Message;
		internal bool Cancelable = true;
		internal bool NoFrame;

		/// <summary>
		/// Throws unless the calling thread holds the phone's UI lock, in place of Android's rule
		/// that a dialog is made on a thread with a looper; here any thread that holds the lock
		/// passes.
		/// </summary>
		public Dialog(Context context)
		{
			// a dialog needs a looper: only the UI thread has one
			if (!Monitor.IsEntered(context.Phone.UiLock))
				throw new InvalidOperationException("Can't create handler inside thread that has not called Looper.prepare()");
			Context = context;
		}

		public Window Window { get; } = new Window();

		public void SetTitle(string title)
		{
			Title = title;
		}

		public void Show()
		{
			Context.Phone.Show(this);
		}

		public void Dismiss()
		{
			Context.Phone.Dismiss(this);
		}

		internal virtual string Describe()
		{
			return "dialog: \"" + Title + "\"";
		}
	}

	public class AlertDialog : Dialog
	{
		internal string Positive;
		internal string Negative;
		internal EventHandler<DialogClickEventArgs> OnPositive;
		internal EventHandler<DialogClickEventArgs> OnNegative;

		internal AlertDialog(Context context) : base(context)
		{
		}

		public void SetMessage(string message)
		{
			Message = message;
		}

		internal override string Describe()
		{
			return "dialog: \"" + Title + "\" \"" + Message + "\"" + (Positive != null ? " [" + Positive + "]" : "") + (Negative != null ? " [" + Negative + "]" : "");
		}

		internal void Click(bool positive)
		{
			Dismiss();
			(positive ? OnPositive : OnNegative)?.Invoke(this, new DialogClickEventArgs(positive ? -1 : -2));
		}

		public class Builder
		{
			readonly AlertDialog dialog;

			public Builder(Context context)
			{
				dialog = new AlertDialog(context);
			}

			public Builder SetIcon(int iconId)
			{
				return this;
			}

			public Builder SetTitle(string title)
			{
				dialog.Title = title;
				return this;
			}

			public Builder SetMessage(string message)
			{
				dialog.Message = message;
				return this;
			}

			public Builder SetCancelable(bool cancelable)
			{
				dialog.Cancelable = cancelable;
				return this;
			}

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.Positive = text;
				dialog.OnPositive = handler;
				return this;
			}

			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.Negative = text;
				dialog.OnNegative = handler;
				return this;
			}

			public AlertDialog Show()
			{
				dialog.Show();
				return dialog;
			}
		}
	}

	public class ProgressDialog : AlertDialog
	{
		public ProgressDialog(Context context) : base(context)
		{
		}

		internal override string Describe()
		{
			return "progress: \"" + Title + "\" \"" + Message + "\"";
		}
	}
}

namespace Android.Support.V4.App
{
	public class FragmentActivity : Android.App.Activity
	{
	}

	public class DialogFragment : Java.Lang.Object
	{
		public const int StyleNoFrame = 2;
		internal Phone Phone;
		internal bool Created;
		internal int Style;

		public Android.App.Dialog Dialog { get; internal set; }
		public View View { get; internal set; }

		public virtual void OnCreate(Bundle savedInstanceState)
		{
			Created = true;
		}

		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return null;
		}

		public virtual void OnResume()
		{
		}

		public void SetStyle(int style, int theme)
		{
			// The theme argument is dropped in this stub, unlike Android, which applies it to the
			// dialog.
			Style = style;
		}

		public void Dismiss()
		{
			Phone.Dismiss(this);
		}
	}
}

namespace Android.Support.V4.Content
{
	public class ContextCompat : Java.Lang.Object
	{
	}
}
