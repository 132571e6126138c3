#pragma warning disable 1591

namespace Teldanor.ViewerTracker.droid {
	
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
			global::ZXing.Mobile.Resource.Id.contentFrame = global::Teldanor.ViewerTracker.droid.Resource.Id.contentFrame;
			global::ZXing.Mobile.Resource.Layout.zxingscanneractivitylayout = global::Teldanor.ViewerTracker.droid.Resource.Layout.zxingscanneractivitylayout;
			global::ZXing.Mobile.Resource.Layout.zxingscannerfragmentlayout = global::Teldanor.ViewerTracker.droid.Resource.Layout.zxingscannerfragmentlayout;
		}
		
		public partial class Attribute {
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f010024
			public const int arrows3 = 2130772004;
			
			// aapt resource value: 0x7f010000
			public const int back = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int backgroundRasters = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int blip = 2130771970;
			
			// aapt resource value: 0x7f010003
			public const int blip2 = 2130771971;
			
			// aapt resource value: 0x7f010004
			public const int camera = 2130771972;
			
			// aapt resource value: 0x7f010005
			public const int camera2 = 2130771973;
			
			// aapt resource value: 0x7f010006
			public const int circle = 2130771974;
			
			// aapt resource value: 0x7f010007
			public const int compass = 2130771975;
			
			// aapt resource value: 0x7f010008
			public const int compass2 = 2130771976;
			
			// aapt resource value: 0x7f010009
			public const int dashboard = 2130771977;
			
			// aapt resource value: 0x7f01000a
			public const int dashboard2 = 2130771978;
			
			// aapt resource value: 0x7f01000b
			public const int dot = 2130771979;
			
			// aapt resource value: 0x7f01000c
			public const int dotted = 2130771980;
			
			// aapt resource value: 0x7f01000d
			public const int exampleimg = 2130771981;
			
			// aapt resource value: 0x7f01000f
			public const int Icon = 2130771983;
			
			// aapt resource value: 0x7f01000e
			public const int ic_action_settings = 2130771982;
			
			// aapt resource value: 0x7f010010
			public const int label = 2130771984;
			
			// aapt resource value: 0x7f010025
			public const int label2 = 2130772005;
			
			// aapt resource value: 0x7f010011
			public const int latLon = 2130771985;
			
			// aapt resource value: 0x7f010012
			public const int list = 2130771986;
			
			// aapt resource value: 0x7f010013
			public const int logo = 2130771987;
			
			// aapt resource value: 0x7f010014
			public const int main_gradientBackgroundFooter_selector = 2130771988;
			
			// aapt resource value: 0x7f010015
			public const int main_gradientBackgroundHeader_selector = 2130771989;
			
			// aapt resource value: 0x7f010026
			public const int marker3 = 2130772006;
			
			// aapt resource value: 0x7f010016
			public const int menu = 2130771990;
			
			// aapt resource value: 0x7f010017
			public const int one = 2130771991;
			
			// aapt resource value: 0x7f010018
			public const int one1 = 2130771992;
			
			// aapt resource value: 0x7f010019
			public const int TeldanorLogoWV = 2130771993;
			
			// aapt resource value: 0x7f01001a
			public const int TeldanorLogoWVkopie = 2130771994;
			
			// aapt resource value: 0x7f01001b
			public const int radar = 2130771995;
			
			// aapt resource value: 0x7f01001c
			public const int refresh = 2130771996;
			
			// aapt resource value: 0x7f01001d
			public const int ship = 2130771997;
			
			// aapt resource value: 0x7f01001e
			public const int splash = 2130771998;
			
			// aapt resource value: 0x7f01001f
			public const int three = 2130771999;
			
			// aapt resource value: 0x7f010020
			public const int three3 = 2130772000;
			
			// aapt resource value: 0x7f010021
			public const int TileBackground = 2130772001;
			
			// aapt resource value: 0x7f010022
			public const int two = 2130772002;
			
			// aapt resource value: 0x7f010023
			public const int two2 = 2130772003;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f020074
			public const int action_barcode = 2130837620;
			
			// aapt resource value: 0x7f020075
			public const int action_input = 2130837621;
			
			// aapt resource value: 0x7f020073
			public const int action_search = 2130837619;
			
			// aapt resource value: 0x7f020003
			public const int activity_main = 2130837507;
			
			// aapt resource value: 0x7f02007f
			public const int btnBackToCamera = 2130837631;
			
			// aapt resource value: 0x7f020077
			public const int btnCancel = 2130837623;
			
			// aapt resource value: 0x7f020079
			public const int btnClick = 2130837625;
			
			// aapt resource value: 0x7f020076
			public const int btnDismiss = 2130837622;
			
			// aapt resource value: 0x7f020004
			public const int button1 = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int button_cancel = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int button_ok = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int camera = 2130837511;
			
			// aapt resource value: 0x7f02006b
			public const int Camera = 2130837611;
			
			// aapt resource value: 0x7f020008
			public const int cameraSurfaceView = 2130837512;
			
			// aapt resource value: 0x7f020070
			public const int chart = 2130837616;
			
			// aapt resource value: 0x7f020009
			public const int chartImg = 2130837513;
			
			// aapt resource value: 0x7f020000
			public const int ConnPer = 2130837504;
			
			// aapt resource value: 0x7f02000a
			public const int content = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int contentFrame = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int dashboardInfo = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int dialog_button = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int dialog_text_view = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int dirdash = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int directionInfo = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int dismiss_dialog_button = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int drawSurfaceView = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int editText1 = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int footer = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int header = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int ibtnBackToCamera = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int ibtnList = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int info = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int kmPicker = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int kmWrapper = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int lblCog = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int lblIdentification = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int lblKm = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int lblLat = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int lblLon = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int lblObjectDetails = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int lblPosition = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int lblSog = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int lblTargetAVGSpeed = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int lblTargetBlueSign = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int lblTargetClass = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int lblTargetCog = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int lblTargetCrew = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int lblTargetDestination = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int lblTargetDimensions = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int lblTargetDraught = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int lblTargetEni = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int lblTargetEta = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int lblTargetHazardousCargo = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int lblTargetHeading = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int lblTargetImo = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int lblTargetLatitude = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int lblTargetLongitude = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int lblTargetM5Type = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int lblTargetM810Type = 2130837555;
			
			// aapt resource value: 0x7f020035
			public const int lblTargetMaxSpeed = 2130837557;
			
			// aapt resource value: 0x7f020034
			public const int lblTargetMMSI = 2130837556;
			
			// aapt resource value: 0x7f020036
			public const int lblTargetName = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int lblTargetPassengers = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int lblTargetPersonel = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int lblTargetRot = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int lblTargetSog = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int lblTripInfo = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int listItem = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int loadingPanel = 2130837565;
			
			// aapt resource value: 0x7f020001
			public const int ManInput = 2130837505;
			
			// aapt resource value: 0x7f02003e
			public const int menu = 2130837566;
			
			// aapt resource value: 0x7f02006c
			public const int Menu = 2130837612;
			
			// aapt resource value: 0x7f02003f
			public const int one = 2130837567;
			
			// aapt resource value: 0x7f02006d
			public const int One = 2130837613;
			
			// aapt resource value: 0x7f020040
			public const int progressBar = 2130837568;
			
			// aapt resource value: 0x7f020002
			public const int ScanCode = 2130837506;
			
			// aapt resource value: 0x7f020041
			public const int settings_view = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int settings_view2 = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int settings_view3 = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int ship = 2130837572;
			
			// aapt resource value: 0x7f02007e
			public const int target_list = 2130837630;
			
			// aapt resource value: 0x7f020045
			public const int targetAVGSpeed = 2130837573;
			
			// aapt resource value: 0x7f020097
			public const int TargetAvgSpeed = 2130837655;
			
			// aapt resource value: 0x7f020046
			public const int targetBlueSign = 2130837574;
			
			// aapt resource value: 0x7f02008f
			public const int TargetBlueSign = 2130837647;
			
			// aapt resource value: 0x7f020086
			public const int TargetCargoType = 2130837638;
			
			// aapt resource value: 0x7f020047
			public const int targetClass = 2130837575;
			
			// aapt resource value: 0x7f020088
			public const int TargetClass = 2130837640;
			
			// aapt resource value: 0x7f020048
			public const int targetCog = 2130837576;
			
			// aapt resource value: 0x7f02008d
			public const int TargetCOG = 2130837645;
			
			// aapt resource value: 0x7f020049
			public const int targetCrew = 2130837577;
			
			// aapt resource value: 0x7f020092
			public const int TargetCrew = 2130837650;
			
			// aapt resource value: 0x7f02004a
			public const int targetDestination = 2130837578;
			
			// aapt resource value: 0x7f020093
			public const int TargetDestination = 2130837651;
			
			// aapt resource value: 0x7f02004b
			public const int targetDimensions = 2130837579;
			
			// aapt resource value: 0x7f020084
			public const int TargetDimensions = 2130837636;
			
			// aapt resource value: 0x7f02004c
			public const int targetDistance = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int targetDraught = 2130837581;
			
			// aapt resource value: 0x7f020094
			public const int TargetDraught = 2130837652;
			
			// aapt resource value: 0x7f02004e
			public const int targetEni = 2130837582;
			
			// aapt resource value: 0x7f020083
			public const int TargetENI = 2130837635;
			
			// aapt resource value: 0x7f02004f
			public const int targetEta = 2130837583;
			
			// aapt resource value: 0x7f020095
			public const int TargetETA = 2130837653;
			
			// aapt resource value: 0x7f020050
			public const int targetHazardousCargo = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int targetHeading = 2130837585;
			
			// aapt resource value: 0x7f02008b
			public const int TargetHeading = 2130837643;
			
			// aapt resource value: 0x7f020052
			public const int targetImo = 2130837586;
			
			// aapt resource value: 0x7f020082
			public const int TargetIMO = 2130837634;
			
			// aapt resource value: 0x7f020053
			public const int targetLatitude = 2130837587;
			
			// aapt resource value: 0x7f020089
			public const int TargetLatitude = 2130837641;
			
			// aapt resource value: 0x7f020054
			public const int targetLongitude = 2130837588;
			
			// aapt resource value: 0x7f02008a
			public const int TargetLongitude = 2130837642;
			
			// aapt resource value: 0x7f020055
			public const int targetM5Type = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int targetM810Type = 2130837590;
			
			// aapt resource value: 0x7f020058
			public const int targetMaxSpeed = 2130837592;
			
			// aapt resource value: 0x7f020087
			public const int TargetMaxSpeed = 2130837639;
			
			// aapt resource value: 0x7f020057
			public const int targetMMSI = 2130837591;
			
			// aapt resource value: 0x7f020080
			public const int TargetMMSI = 2130837632;
			
			// aapt resource value: 0x7f020059
			public const int targetName = 2130837593;
			
			// aapt resource value: 0x7f020081
			public const int TargetName = 2130837633;
			
			// aapt resource value: 0x7f02005a
			public const int targetPassengers = 2130837594;
			
			// aapt resource value: 0x7f020091
			public const int TargetPassengers = 2130837649;
			
			// aapt resource value: 0x7f02005b
			public const int targetPersonel = 2130837595;
			
			// aapt resource value: 0x7f020090
			public const int TargetPersonnel = 2130837648;
			
			// aapt resource value: 0x7f020096
			public const int TargetPollCategory = 2130837654;
			
			// aapt resource value: 0x7f02005c
			public const int targetRot = 2130837596;
			
			// aapt resource value: 0x7f02008e
			public const int TargetROT = 2130837646;
			
			// aapt resource value: 0x7f020085
			public const int TargetShipType = 2130837637;
			
			// aapt resource value: 0x7f02005f
			public const int targetsList = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int targetsListWrapper = 2130837600;
			
			// aapt resource value: 0x7f02005d
			public const int targetSog = 2130837597;
			
			// aapt resource value: 0x7f02008c
			public const int TargetSOG = 2130837644;
			
			// aapt resource value: 0x7f02005e
			public const int targetTitle = 2130837598;
			
			// aapt resource value: 0x7f020061
			public const int tbtnAIS = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int textView1 = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int three = 2130837603;
			
			// aapt resource value: 0x7f02006f
			public const int Three = 2130837615;
			
			// aapt resource value: 0x7f020064
			public const int thumbnail = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int two = 2130837605;
			
			// aapt resource value: 0x7f02006e
			public const int Two = 2130837614;
			
			// aapt resource value: 0x7f020066
			public const int txtCog = 2130837606;
			
			// aapt resource value: 0x7f020071
			public const int txtCOG = 2130837617;
			
			// aapt resource value: 0x7f02007a
			public const int txtDialog = 2130837626;
			
			// aapt resource value: 0x7f02007d
			public const int txtDist = 2130837629;
			
			// aapt resource value: 0x7f020067
			public const int txtHeading = 2130837607;
			
			// aapt resource value: 0x7f020078
			public const int txtIPAdress = 2130837624;
			
			// aapt resource value: 0x7f020068
			public const int txtLat = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int txtLon = 2130837609;
			
			// aapt resource value: 0x7f02007b
			public const int txtMMSI = 2130837627;
			
			// aapt resource value: 0x7f02007c
			public const int txtName = 2130837628;
			
			// aapt resource value: 0x7f02006a
			public const int txtSog = 2130837610;
			
			// aapt resource value: 0x7f020072
			public const int txtSOG = 2130837618;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030000
			public const int activity_main = 2130903040;
			
			// aapt resource value: 0x7f030013
			public const int activity_manualadress = 2130903059;
			
			// aapt resource value: 0x7f030001
			public const int activity_target_details = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int activity_target_list = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int BarCodeScan = 2130903043;
			
			// aapt resource value: 0x7f030010
			public const int Compass = 2130903056;
			
			// aapt resource value: 0x7f030004
			public const int dialog_fragment_layout = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int Footer_BG = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int gradient_bg = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int gradient_bg_hover = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int image_bgBlack = 2130903048;
			
			// aapt resource value: 0x7f03000a
			public const int listView = 2130903050;
			
			// aapt resource value: 0x7f030009
			public const int list_selector = 2130903049;
			
			// aapt resource value: 0x7f03000b
			public const int Main = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int ManualInputAdress = 2130903052;
			
			// aapt resource value: 0x7f030011
			public const int MyDialogScreen = 2130903057;
			
			// aapt resource value: 0x7f03000d
			public const int Settings = 2130903053;
			
			// aapt resource value: 0x7f030012
			public const int Targets_List_Item = 2130903058;
			
			// aapt resource value: 0x7f030014
			public const int tgt_details = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int tgt_list = 2130903061;
			
			// aapt resource value: 0x7f03000e
			public const int zxingscanneractivitylayout = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int zxingscannerfragmentlayout = 2130903055;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Menu {
			
			// aapt resource value: 0x7f040000
			public const int main_activity_actions = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int MenuMain = 2130968577;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f050004
			public const int action_search = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int action_settings2_button_cancel = 2131034117;
			
			// aapt resource value: 0x7f050006
			public const int action_settings2_button_ok = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int action_settings2_text = 2131034119;
			
			// aapt resource value: 0x7f05001d
			public const int alertClose = 2131034141;
			
			// aapt resource value: 0x7f05001e
			public const int alertConfigureWIFI = 2131034142;
			
			// aapt resource value: 0x7f05001f
			public const int alertDismiss = 2131034143;
			
			// aapt resource value: 0x7f050020
			public const int alertRetry = 2131034144;
			
			// aapt resource value: 0x7f050021
			public const int alertTitle = 2131034145;
			
			// aapt resource value: 0x7f050000
			public const int ApplicationName = 2131034112;
			
			// aapt resource value: 0x7f050022
			public const int barcodeCanceled = 2131034146;
			
			// aapt resource value: 0x7f050023
			public const int connection_lost = 2131034147;
			
			// aapt resource value: 0x7f050008
			public const int connectTeldanor = 2131034120;
			
			// aapt resource value: 0x7f05000a
			public const int error_connection_text = 2131034122;
			
			// aapt resource value: 0x7f050009
			public const int error_connect_text = 2131034121;
			
			// aapt resource value: 0x7f05000b
			public const int error_wifi_text = 2131034123;
			
			// aapt resource value: 0x7f050024
			public const int gps_error_1 = 2131034148;
			
			// aapt resource value: 0x7f050026
			public const int ipaddressCheck = 2131034150;
			
			// aapt resource value: 0x7f050025
			public const int ipAdressFound = 2131034149;
			
			// aapt resource value: 0x7f05000c
			public const int locationRequired = 2131034124;
			
			// aapt resource value: 0x7f05000d
			public const int manualInput = 2131034125;
			
			// aapt resource value: 0x7f050001
			public const int Max5km = 2131034113;
			
			// aapt resource value: 0x7f05000e
			public const int message_cancel_text = 2131034126;
			
			// aapt resource value: 0x7f05000f
			public const int message_connected_text = 2131034127;
			
			// aapt resource value: 0x7f050010
			public const int message_invalid_ip_text = 2131034128;
			
			// aapt resource value: 0x7f050011
			public const int message_ok_text = 2131034129;
			
			// aapt resource value: 0x7f050012
			public const int message_retry_text = 2131034130;
			
			// aapt resource value: 0x7f050013
			public const int message_retry_wifi_text = 2131034131;
			
			// aapt resource value: 0x7f050014
			public const int message_scan1_text = 2131034132;
			
			// aapt resource value: 0x7f050015
			public const int message_scan2_text = 2131034133;
			
			// aapt resource value: 0x7f050016
			public const int message_scan_failed_text = 2131034134;
			
			// aapt resource value: 0x7f050017
			public const int message_searching2_text = 2131034135;
			
			// aapt resource value: 0x7f050018
			public const int message_searching_text = 2131034136;
			
			// aapt resource value: 0x7f050019
			public const int message_title_text = 2131034137;
			
			// aapt resource value: 0x7f050029
			public const int no_target_in_range = 2131034153;
			
			// aapt resource value: 0x7f050027
			public const int noIPAdressFound = 2131034151;
			
			// aapt resource value: 0x7f050002
			public const int NoTargetsInRange = 2131034114;
			
			// aapt resource value: 0x7f050028
			public const int noWifi = 2131034152;
			
			// aapt resource value: 0x7f05002a
			public const int offiline_server_error = 2131034154;
			
			// aapt resource value: 0x7f05002b
			public const int progressMessage = 2131034155;
			
			// aapt resource value: 0x7f05002c
			public const int progressTitle = 2131034156;
			
			// aapt resource value: 0x7f05001a
			public const int scanCode = 2131034138;
			
			// aapt resource value: 0x7f05001b
			public const int showPopup = 2131034139;
			
			// aapt resource value: 0x7f05002d
			public const int targets_max_range = 2131034157;
			
			// aapt resource value: 0x7f05002e
			public const int to_many_targets_found = 2131034158;
			
			// aapt resource value: 0x7f050003
			public const int TooManyTargets = 2131034115;
			
			// aapt resource value: 0x7f05001c
			public const int turnOnAis = 2131034140;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public partial class Style {
			
			// aapt resource value: 0x7f060000
			public const int Theme_Splash = 2131099648;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
