#pragma warning disable 1591

namespace WordOfTheDay.Droid {
	
	
	/// <summary>Resource designer</summary>
	public partial class Resource {
		
		public partial class Styleable {
			
			private Styleable() {
			}
		}
		
		public partial class Transition {
			
			// aapt resource value: 0x7f150000
			public const int lb_browse_enter_transition = 2132082688;
			
			// aapt resource value: 0x7f150001
			public const int lb_browse_entrance_transition = 2132082689;
			
			// aapt resource value: 0x7f150002
			public const int lb_browse_headers_in = 2132082690;
			
			// aapt resource value: 0x7f150003
			public const int lb_browse_headers_out = 2132082691;
			
			// aapt resource value: 0x7f150004
			public const int lb_browse_return_transition = 2132082692;
			
			// aapt resource value: 0x7f150005
			public const int lb_details_enter_transition = 2132082693;
			
			// aapt resource value: 0x7f150006
			public const int lb_details_return_transition = 2132082694;
			
			// aapt resource value: 0x7f150007
			public const int lb_enter_transition = 2132082695;
			
			// aapt resource value: 0x7f150008
			public const int lb_guidedstep_activity_enter = 2132082696;
			
			// aapt resource value: 0x7f150009
			public const int lb_guidedstep_activity_enter_bottom = 2132082697;
			
			// aapt resource value: 0x7f15000a
			public const int lb_return_transition = 2132082698;
			
			// aapt resource value: 0x7f15000b
			public const int lb_shared_element_enter_transition = 2132082699;
			
			// aapt resource value: 0x7f15000c
			public const int lb_shared_element_return_transition = 2132082700;
			
			// aapt resource value: 0x7f15000d
			public const int lb_title_in = 2132082701;
			
			// aapt resource value: 0x7f15000e
			public const int lb_title_out = 2132082702;
			
			// aapt resource value: 0x7f15000f
			public const int lb_vertical_grid_enter_transition = 2132082703;
			
			// aapt resource value: 0x7f150010
			public const int lb_vertical_grid_entrance_transition = 2132082704;
			
			// aapt resource value: 0x7f150011
			public const int lb_vertical_grid_return_transition = 2132082705;
			
			static Transition() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Transition() {
			}
		}
		
		public partial class Xml {
			
			// aapt resource value: 0x7f160000
			public const int adapty_backup_rules = 2132148224;
			
			// aapt resource value: 0x7f160001
			public const int filepaths = 2132148225;
			
			// aapt resource value: 0x7f160002
			public const int image_share_filepaths = 2132148226;
			
			// aapt resource value: 0x7f160003
			public const int network_security_config = 2132148227;
			
			// aapt resource value: 0x7f160004
			public const int searchable = 2132148228;
			
			// aapt resource value: 0x7f160005
			public const int widget_info = 2132148229;
			
			// aapt resource value: 0x7f160006
			public const int xamarin_essentials_fileprovider_file_paths = 2132148230;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
