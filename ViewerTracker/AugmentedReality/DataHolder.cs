/*
 * Holds one process-wide target list in a static instance; getData returns whatever reference was
 * last set, or null before the first set.
 */
namespace Teldanor.ViewerTracker.droid.AugmentedReality
{
	using System.Collections.Generic;
	using AisShipDetail = Teldanor.ViewerTracker.droid.AugmentedReality.ShipDetails.AisShipDetail;

	public class DataHolder
	{
		private static DataHolder holder = new DataHolder();
		private List<AisShipDetail> data;

		public List<AisShipDetail> getData()
		{
			return this.data;
		}

		public void setData(List<AisShipDetail> data)
		{
			this.data = data;
		}

		public static DataHolder getInstance()
		{
			return holder;
		}
	}
}
