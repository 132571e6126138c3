/*
 * Feeds a list of targets to an Android list view, filling one row per target with its MMSI, name
 * and distance in km.
 */
namespace Teldanor.ViewerTracker.droid.AugmentedReality
{
	using System.Collections.Generic;
	using Android.Widget;
	using AisShipDetail = Teldanor.ViewerTracker.droid.AugmentedReality.ShipDetails.AisShipDetail;
	using Object = Java.Lang.Object;

	public class TargetsAdapter : BaseAdapter
	{
		private List<AisShipDetail> _targetsList;
		private Android.App.Activity context;

		public override int Count
		{
			get { return this._targetsList.Count; }
		}

		public TargetsAdapter(Android.App.Activity activity, List<AisShipDetail> points)
		{
			this.context = activity;
			this._targetsList = points;
		}

		public override Object GetItem(int position)
		{
			// Returns the position itself rather than the target, so callers index the list
			// directly.
			return position;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
		{
			AisShipDetail target = this._targetsList[position];
			// Reuses convertView when one is given; otherwise it inflates the row layout without
			// attaching it, and the list view adds the row itself.
			var row = convertView ?? this.context.LayoutInflater.Inflate(
				Resource.Layout.Targets_List_Item,
				parent,
				false);

			TextView txtMMSI = row.FindViewById<TextView>(Resource.Id.txtMMSI);
			TextView txtName = row.FindViewById<TextView>(Resource.Id.txtName);
			TextView txtDist = row.FindViewById<TextView>(Resource.Id.txtDist);

			txtMMSI.SetText(target.MMSI, TextView.BufferType.Normal);
			txtName.SetText(target.Name, TextView.BufferType.Normal);
			txtDist.SetText(target.straightDistanceFromLocation.ToString() + " Km", TextView.BufferType.Normal);

			return row;
		}

		public void UpdateTargets(List<AisShipDetail> targets)
		{
			// Clears and refills the held list in place, which also changes the list that was
			// passed to the constructor, then notifies the view so the rows are rebuilt.
			this._targetsList.Clear();
			this._targetsList.AddRange(targets);
			this.NotifyDataSetChanged();
		}
	}
}
