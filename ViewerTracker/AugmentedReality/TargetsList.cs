/*
 * Lists the AIS targets and opens the detail view for a tapped one. OnCreate binds the list from
 * DataHolder.getInstance().getData() to the ListView through TargetsAdapter and hooks the click
 * handlers. A tapped row's position goes out as the "pointId" extra, which TargetsDetails uses as
 * an index into that list.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using Teldanor.ViewerTracker.droid.AugmentedReality.ShipDetails;

namespace Teldanor.ViewerTracker.droid.AugmentedReality
{
    [Activity(Label = "TargetsList")]
    public class TargetsList : Activity
    {
        ImageButton ibtnBackToCamera;
        ListView targetList;
        TargetsAdapter targetsAdapter;
        List<AisShipDetail> targets= new List<AisShipDetail>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Create your application here
            base.OnCreate(savedInstanceState);
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.tgt_list);

            targetList = FindViewById<ListView>(Resource.Id.target_list);
            ibtnBackToCamera = FindViewById<ImageButton>(Resource.Id.btnBackToCamera);
            ibtnBackToCamera.Click += IbtnBackToCamera_Click;
          
            // The empty initial list is replaced by the shared one, so row positions match
            // getData() indices only while that list keeps its order.
            targets = DataHolder.getInstance().getData();

            targetsAdapter = new TargetsAdapter(this, targets);
            targetList.Adapter = targetsAdapter;
            targetList.ItemClick += TargetList_ItemClick;
        }

        private void TargetList_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            
                Intent intent = new Intent(this, typeof(TargetsDetails));
                intent.PutExtra("pointId", e.Position);
                StartActivity(intent);
        }

        private void IbtnBackToCamera_Click(object sender, EventArgs e)
        {
            // Leaves the same way as the system back key would.
            OnBackPressed();
        }
    }
}
