#pragma warning disable 1591

namespace WordOfTheDay.Droid {
	
	
	/// <summary>
	///  Вспомогательный класс для доступа ко всем ресурсам. 
	/// </summary>
	public partial class Resource {
		
		public partial class Id {
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			public const int abc_config_activityDefaultDur = 2131427328;
			
			public const int abc_config_activityShortDur = 2131427329;
			
			public const int app_bar_elevation_anim_duration = 2131427330;
			
			public const int bottom_sheet_slide_duration = 2131427331;
			
			public const int cancel_button_image_alpha = 2131427332;
			
			public const int config_tooltipAnimTime = 2131427333;
			
			public const int design_snackbar_text_max_lines = 2131427334;
			
			public const int design_tab_indicator_anim_duration_ms = 2131427335;
			
			public const int google_play_services_version = 2131427336;
			
			public const int hide_password_duration = 2131427337;
			
			public const int lb_browse_headers_transition_delay = 2131427338;
			
			public const int lb_browse_headers_transition_duration = 2131427339;
			
			public const int lb_browse_rows_anim_duration = 2131427340;
			
			public const int lb_card_activated_animation_duration = 2131427341;
			
			public const int lb_card_selected_animation_delay = 2131427342;
			
			public const int lb_card_selected_animation_duration = 2131427343;
			
			public const int lb_details_description_body_max_lines = 2131427344;
			
			public const int lb_details_description_body_min_lines = 2131427345;
			
			public const int lb_details_description_subtitle_max_lines = 2131427346;
			
			public const int lb_details_description_title_max_lines = 2131427347;
			
			public const int lb_error_message_max_lines = 2131427348;
			
			public const int lb_guidedactions_item_animation_duration = 2131427349;
			
			public const int lb_guidedactions_item_description_min_lines = 2131427350;
			
			public const int lb_guidedactions_item_title_max_lines = 2131427351;
			
			public const int lb_guidedactions_item_title_min_lines = 2131427352;
			
			public const int lb_guidedstep_activity_background_fade_duration_ms = 2131427353;
			
			public const int lb_onboarding_header_description_delay = 2131427354;
			
			public const int lb_onboarding_header_title_delay = 2131427355;
			
			public const int lb_playback_bg_fade_in_ms = 2131427356;
			
			public const int lb_playback_bg_fade_out_ms = 2131427357;
			
			public const int lb_playback_controls_fade_in_ms = 2131427358;
			
			public const int lb_playback_controls_fade_out_ms = 2131427359;
			
			public const int lb_playback_controls_show_time_ms = 2131427360;
			
			public const int lb_playback_controls_tickle_timeout_ms = 2131427361;
			
			public const int lb_playback_description_fade_in_ms = 2131427362;
			
			public const int lb_playback_description_fade_out_ms = 2131427363;
			
			public const int lb_playback_rows_fade_delay_ms = 2131427364;
			
			public const int lb_playback_rows_fade_in_ms = 2131427365;
			
			public const int lb_playback_rows_fade_out_ms = 2131427366;
			
			public const int lb_search_bar_speech_mode_background_alpha = 2131427367;
			
			public const int lb_search_bar_text_mode_background_alpha = 2131427368;
			
			public const int lb_search_orb_pulse_duration_ms = 2131427369;
			
			public const int lb_search_orb_scale_duration_ms = 2131427370;
			
			public const int mtrl_btn_anim_delay_ms = 2131427371;
			
			public const int mtrl_btn_anim_duration_ms = 2131427372;
			
			public const int mtrl_chip_anim_duration = 2131427373;
			
			public const int mtrl_tab_indicator_anim_duration_ms = 2131427374;
			
			public const int show_password_duration = 2131427375;
			
			public const int slideEdgeEnd = 2131427376;
			
			public const int slideEdgeStart = 2131427377;
			
			public const int status_bar_notification_info_maxnum = 2131427378;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Interpolator {
			
			public const int btn_checkbox_checked_mtrl_animation_interpolator_0 = 2131492864;
			
			public const int btn_checkbox_checked_mtrl_animation_interpolator_1 = 2131492865;
			
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_0 = 2131492866;
			
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_1 = 2131492867;
			
			public const int btn_radio_to_off_mtrl_animation_interpolator_0 = 2131492868;
			
			public const int btn_radio_to_on_mtrl_animation_interpolator_0 = 2131492869;
			
			public const int fast_out_slow_in = 2131492870;
			
			public const int mtrl_fast_out_linear_in = 2131492871;
			
			public const int mtrl_fast_out_slow_in = 2131492872;
			
			public const int mtrl_linear = 2131492873;
			
			public const int mtrl_linear_out_slow_in = 2131492874;
			
			static Interpolator() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator() {
			}
		}
		
		public class Layout {
			
			public const int abc_action_bar_title_item = 2131558401;
			
			public const int abc_action_bar_up_container = 2131558402;
			
			public const int abc_action_menu_item_layout = 2131558403;
			
			public const int abc_action_menu_layout = 2131558404;
			
			public const int abc_action_mode_bar = 2131558405;
			
			public const int abc_action_mode_close_item_material = 2131558406;
			
			public const int abc_activity_chooser_view = 2131558407;
			
			public const int abc_activity_chooser_view_list_item = 2131558408;
			
			public const int abc_alert_dialog_button_bar_material = 2131558409;
			
			public const int abc_alert_dialog_material = 2131558410;
			
			public const int abc_alert_dialog_title_material = 2131558411;
			
			public const int abc_cascading_menu_item_layout = 2131558412;
			
			public const int abc_dialog_title_material = 2131558413;
			
			public const int abc_expanded_menu_layout = 2131558414;
			
			public const int abc_list_menu_item_checkbox = 2131558415;
			
			public const int abc_list_menu_item_icon = 2131558416;
			
			public const int abc_list_menu_item_layout = 2131558417;
			
			public const int abc_list_menu_item_radio = 2131558418;
			
			public const int abc_popup_menu_header_item_layout = 2131558419;
			
			public const int abc_popup_menu_item_layout = 2131558420;
			
			public const int abc_screen_content_include = 2131558421;
			
			public const int abc_screen_simple = 2131558422;
			
			public const int abc_screen_simple_overlay_action_mode = 2131558423;
			
			public const int abc_screen_toolbar = 2131558424;
			
			public const int abc_search_dropdown_item_icons_2line = 2131558425;
			
			public const int abc_search_view = 2131558426;
			
			public const int abc_select_dialog_material = 2131558427;
			
			public const int abc_tooltip = 2131558428;
			
			public const int activity_main = 2131558429;
			
			public const int browser_actions_context_menu_page = 2131558430;
			
			public const int browser_actions_context_menu_row = 2131558431;
			
			public const int com_facebook_activity_layout = 2131558432;
			
			public const int com_facebook_device_auth_dialog_fragment = 2131558433;
			
			public const int com_facebook_login_fragment = 2131558434;
			
			public const int com_facebook_smart_device_dialog_fragment = 2131558435;
			
			public const int custom_dialog = 2131558436;
			
			public const int design_bottom_navigation_item = 2131558437;
			
			public const int design_bottom_sheet_dialog = 2131558438;
			
			public const int design_layout_snackbar = 2131558439;
			
			public const int design_layout_snackbar_include = 2131558440;
			
			public const int design_layout_tab_icon = 2131558441;
			
			public const int design_layout_tab_text = 2131558442;
			
			public const int design_menu_item_action_area = 2131558443;
			
			public const int design_navigation_item = 2131558444;
			
			public const int design_navigation_item_header = 2131558445;
			
			public const int design_navigation_item_separator = 2131558446;
			
			public const int design_navigation_item_subheader = 2131558447;
			
			public const int design_navigation_menu = 2131558448;
			
			public const int design_navigation_menu_item = 2131558449;
			
			public const int design_text_input_password_icon = 2131558450;
			
			public const int expand_button = 2131558451;
			
			public const int fast_scroller = 2131558452;
			
			public const int fragment_calendar = 2131558453;
			
			public const int fragment_dialog_fullscreen_ad = 2131558454;
			
			public const int fragment_dialog_share = 2131558455;
			
			public const int fragment_home = 2131558456;
			
			public const int fragment_list_pager = 2131558457;
			
			public const int fragment_settings = 2131558458;
			
			public const int fragment_word = 2131558459;
			
			public const int fragment_words_list = 2131558460;
			
			public const int image_frame = 2131558461;
			
			public const int input_method_extract_view = 2131558462;
			
			public const int lb_action_1_line = 2131558463;
			
			public const int lb_action_2_lines = 2131558464;
			
			public const int lb_background_window = 2131558465;
			
			public const int lb_browse_fragment = 2131558466;
			
			public const int lb_browse_title = 2131558467;
			
			public const int lb_control_bar = 2131558468;
			
			public const int lb_control_button_primary = 2131558469;
			
			public const int lb_control_button_secondary = 2131558470;
			
			public const int lb_details_description = 2131558471;
			
			public const int lb_details_fragment = 2131558472;
			
			public const int lb_details_overview = 2131558473;
			
			public const int lb_divider = 2131558474;
			
			public const int lb_error_fragment = 2131558475;
			
			public const int lb_fullwidth_details_overview = 2131558476;
			
			public const int lb_fullwidth_details_overview_logo = 2131558477;
			
			public const int lb_guidance = 2131558478;
			
			public const int lb_guidedactions = 2131558479;
			
			public const int lb_guidedactions_datepicker_item = 2131558480;
			
			public const int lb_guidedactions_item = 2131558481;
			
			public const int lb_guidedbuttonactions = 2131558482;
			
			public const int lb_guidedstep_background = 2131558483;
			
			public const int lb_guidedstep_fragment = 2131558484;
			
			public const int lb_header = 2131558485;
			
			public const int lb_headers_fragment = 2131558486;
			
			public const int lb_image_card_view = 2131558487;
			
			public const int lb_image_card_view_themed_badge_left = 2131558488;
			
			public const int lb_image_card_view_themed_badge_right = 2131558489;
			
			public const int lb_image_card_view_themed_content = 2131558490;
			
			public const int lb_image_card_view_themed_title = 2131558491;
			
			public const int lb_list_row = 2131558492;
			
			public const int lb_list_row_hovercard = 2131558493;
			
			public const int lb_media_item_number_view_flipper = 2131558494;
			
			public const int lb_media_list_header = 2131558495;
			
			public const int lb_onboarding_fragment = 2131558496;
			
			public const int lb_picker = 2131558497;
			
			public const int lb_picker_column = 2131558498;
			
			public const int lb_picker_item = 2131558499;
			
			public const int lb_picker_separator = 2131558500;
			
			public const int lb_playback_controls = 2131558501;
			
			public const int lb_playback_controls_row = 2131558502;
			
			public const int lb_playback_fragment = 2131558503;
			
			public const int lb_playback_now_playing_bars = 2131558504;
			
			public const int lb_playback_transport_controls = 2131558505;
			
			public const int lb_playback_transport_controls_row = 2131558506;
			
			public const int lb_row_container = 2131558507;
			
			public const int lb_row_header = 2131558508;
			
			public const int lb_row_media_item = 2131558509;
			
			public const int lb_row_media_item_action = 2131558510;
			
			public const int lb_rows_fragment = 2131558511;
			
			public const int lb_search_bar = 2131558512;
			
			public const int lb_search_fragment = 2131558513;
			
			public const int lb_search_orb = 2131558514;
			
			public const int lb_section_header = 2131558515;
			
			public const int lb_shadow = 2131558516;
			
			public const int lb_speech_orb = 2131558517;
			
			public const int lb_title_view = 2131558518;
			
			public const int lb_vertical_grid = 2131558519;
			
			public const int lb_vertical_grid_fragment = 2131558520;
			
			public const int lb_video_surface = 2131558521;
			
			public const int list_search_word_unit = 2131558522;
			
			public const int list_unit_header = 2131558523;
			
			public const int list_unit_word = 2131558524;
			
			public const int lyt_host = 2131558525;
			
			public const int lyt_main_screen = 2131558526;
			
			public const int lyt_onboarding = 2131558527;
			
			public const int lyt_onboarding_lang = 2131558528;
			
			public const int lyt_onboarding_notifications = 2131558529;
			
			public const int lyt_onboarding_setup = 2131558530;
			
			public const int lyt_onboarding_vocabulary = 2131558531;
			
			public const int lyt_onboarding_voice = 2131558532;
			
			public const int lyt_product_item = 2131558533;
			
			public const int lyt_purchase = 2131558534;
			
			public const int lyt_rate_app = 2131558535;
			
			public const int lyt_splash = 2131558536;
			
			public const int lyt_trial_offer = 2131558537;
			
			public const int mtrl_layout_snackbar = 2131558538;
			
			public const int mtrl_layout_snackbar_include = 2131558539;
			
			public const int notification_action = 2131558540;
			
			public const int notification_action_tombstone = 2131558541;
			
			public const int notification_media_action = 2131558542;
			
			public const int notification_media_cancel_action = 2131558543;
			
			public const int notification_template_big_media = 2131558544;
			
			public const int notification_template_big_media_custom = 2131558545;
			
			public const int notification_template_big_media_narrow = 2131558546;
			
			public const int notification_template_big_media_narrow_custom = 2131558547;
			
			public const int notification_template_custom_big = 2131558548;
			
			public const int notification_template_icon_group = 2131558549;
			
			public const int notification_template_lines_media = 2131558550;
			
			public const int notification_template_media = 2131558551;
			
			public const int notification_template_media_custom = 2131558552;
			
			public const int notification_template_part_chronometer = 2131558553;
			
			public const int notification_template_part_time = 2131558554;
			
			public const int preference = 2131558555;
			
			public const int preference_category = 2131558556;
			
			public const int preference_category_material = 2131558557;
			
			public const int preference_dialog_edittext = 2131558558;
			
			public const int preference_dropdown = 2131558559;
			
			public const int preference_dropdown_material = 2131558560;
			
			public const int preference_information = 2131558561;
			
			public const int preference_information_material = 2131558562;
			
			public const int preference_list_fragment = 2131558563;
			
			public const int preference_material = 2131558564;
			
			public const int preference_recyclerview = 2131558565;
			
			public const int preference_widget_checkbox = 2131558566;
			
			public const int preference_widget_seekbar = 2131558567;
			
			public const int preference_widget_seekbar_material = 2131558568;
			
			public const int preference_widget_switch = 2131558569;
			
			public const int preference_widget_switch_compat = 2131558570;
			
			public const int select_dialog_item_material = 2131558571;
			
			public const int select_dialog_multichoice_material = 2131558572;
			
			public const int select_dialog_singlechoice_material = 2131558573;
			
			public const int support_simple_spinner_dropdown_item = 2131558574;
			
			public const int video_surface_fragment = 2131558575;
			
			public const int view_share_panel = 2131558576;
			
			public const int widget_word = 2131558577;
			
			public const int ___fragment_search_word = 2131558400;
			
			public const int fragment_fullscreen_advert = 2131558578;
			
			public const int fragment_main = 2131558579;
			
			public const int fragment_onboarding = 2131558580;
			
			public const int fragment_onboarding_setup = 2131558581;
			
			public const int fragment_rate_app = 2131558582;
			
			public const int fragment_share = 2131558583;
			
			public const int fragment_word_list = 2131558584;
			
			public const int HostView = 2131558585;
			
			public const int item_onboanding_notifications = 2131558586;
			
			public const int item_onboarding_language = 2131558587;
			
			public const int item_onboarding_vocabulary = 2131558588;
			
			public const int item_onboarding_voice = 2131558589;
			
			public const int layout_trial_offer = 2131558590;
			
			public const int MainScreenView = 2131558591;
			
			public const int purchase_subscribe_view = 2131558592;
			
			public const int settings = 2131558593;
			
			public const int share_view = 2131558594;
			
			public const int vh_word_unit = 2131558595;
			
			public const int view_product = 2131558596;
			
			public const int widget_view = 2131558597;
			
			public const int word_unit_header_view = 2131558598;
			
			public const int word_unit_item_view = 2131558599;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Menu {
			
			// aapt resource value: 0x7f0e0000
			public const int bottom_navigation_main = 2131623936;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public class Mipmap {
			
			// aapt resource value: 0x7f0f0000
			public const int ic_launcher = 2131689472;
			
			// aapt resource value: 0x7f0f0001
			public const int ic_launcher_round = 2131689473;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
		
		public class Raw {
			
			public const int firebase_common_keep = 2131820544;
			
			public const int lb_voice_failure = 2131820545;
			
			public const int lb_voice_no_input = 2131820546;
			
			public const int lb_voice_open = 2131820547;
			
			public const int lb_voice_success = 2131820548;
			
			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
		
		public class Plurals {
			
			public const int adapty_day = 2131755008;
			
			public const int adapty_month = 2131755009;
			
			public const int adapty_week = 2131755010;
			
			public const int adapty_year = 2131755011;
			
			static Plurals() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Plurals() {
			}
		}
		
		public class String {
			
			public const int abc_action_bar_home_description = 2131886080;
			
			public const int abc_action_bar_up_description = 2131886081;
			
			public const int abc_action_menu_overflow_description = 2131886082;
			
			public const int abc_action_mode_done = 2131886083;
			
			public const int abc_activity_chooser_view_see_all = 2131886084;
			
			public const int abc_activitychooserview_choose_application = 2131886085;
			
			public const int abc_capital_off = 2131886086;
			
			public const int abc_capital_on = 2131886087;
			
			public const int abc_menu_alt_shortcut_label = 2131886088;
			
			public const int abc_menu_ctrl_shortcut_label = 2131886089;
			
			public const int abc_menu_delete_shortcut_label = 2131886090;
			
			public const int abc_menu_enter_shortcut_label = 2131886091;
			
			public const int abc_menu_function_shortcut_label = 2131886092;
			
			public const int abc_menu_meta_shortcut_label = 2131886093;
			
			public const int abc_menu_shift_shortcut_label = 2131886094;
			
			public const int abc_menu_space_shortcut_label = 2131886095;
			
			public const int abc_menu_sym_shortcut_label = 2131886096;
			
			public const int abc_prepend_shortcut_label = 2131886097;
			
			public const int abc_search_hint = 2131886098;
			
			public const int abc_searchview_description_clear = 2131886099;
			
			public const int abc_searchview_description_query = 2131886100;
			
			public const int abc_searchview_description_search = 2131886101;
			
			public const int abc_searchview_description_submit = 2131886102;
			
			public const int abc_searchview_description_voice = 2131886103;
			
			public const int abc_shareactionprovider_share_with = 2131886104;
			
			public const int abc_shareactionprovider_share_with_application = 2131886105;
			
			public const int abc_toolbar_collapse_description = 2131886106;
			
			public const int about = 2131886107;
			
			public const int added_to_favorites = 2131886108;
			
			public const int adjective = 2131886109;
			
			public const int adverb = 2131886110;
			
			public const int all_words = 2131886111;
			
			public const int androidx_startup = 2131886112;
			
			public const int appbar_scrolling_view_behavior = 2131886114;
			
			public const int app_name = 2131886113;
			
			public const int bottom_sheet_behavior = 2131886115;
			
			public const int calendar = 2131886116;
			
			public const int call_notification_answer_action = 2131886117;
			
			public const int call_notification_answer_video_action = 2131886118;
			
			public const int call_notification_decline_action = 2131886119;
			
			public const int call_notification_hang_up_action = 2131886120;
			
			public const int call_notification_incoming_text = 2131886121;
			
			public const int call_notification_ongoing_text = 2131886122;
			
			public const int call_notification_screening_text = 2131886123;
			
			public const int cancel = 2131886124;
			
			public const int cant_update_data = 2131886125;
			
			public const int character_counter_content_description = 2131886126;
			
			public const int character_counter_pattern = 2131886127;
			
			public const int check_internet_connection = 2131886128;
			
			public const int common_google_play_services_enable_button = 2131886153;
			
			public const int common_google_play_services_enable_text = 2131886154;
			
			public const int common_google_play_services_enable_title = 2131886155;
			
			public const int common_google_play_services_install_button = 2131886156;
			
			public const int common_google_play_services_install_text = 2131886157;
			
			public const int common_google_play_services_install_title = 2131886158;
			
			public const int common_google_play_services_notification_channel_name = 2131886159;
			
			public const int common_google_play_services_notification_ticker = 2131886160;
			
			public const int common_google_play_services_unknown_issue = 2131886161;
			
			public const int common_google_play_services_unsupported_text = 2131886162;
			
			public const int common_google_play_services_update_button = 2131886163;
			
			public const int common_google_play_services_update_text = 2131886164;
			
			public const int common_google_play_services_update_title = 2131886165;
			
			public const int common_google_play_services_updating_text = 2131886166;
			
			public const int common_google_play_services_wear_update_text = 2131886167;
			
			public const int common_open_on_phone = 2131886168;
			
			public const int common_signin_button_text = 2131886169;
			
			public const int common_signin_button_text_long = 2131886170;
			
			public const int com_crashlytics_android_build_id = 2131886129;
			
			public const int com_facebook_device_auth_instructions = 2131886130;
			
			public const int com_facebook_image_download_unknown_error = 2131886131;
			
			public const int com_facebook_internet_permission_error_message = 2131886132;
			
			public const int com_facebook_internet_permission_error_title = 2131886133;
			
			public const int com_facebook_like_button_liked = 2131886134;
			
			public const int com_facebook_like_button_not_liked = 2131886135;
			
			public const int com_facebook_loading = 2131886136;
			
			public const int com_facebook_loginview_cancel_action = 2131886137;
			
			public const int com_facebook_loginview_log_in_button = 2131886138;
			
			public const int com_facebook_loginview_log_in_button_continue = 2131886139;
			
			public const int com_facebook_loginview_log_in_button_long = 2131886140;
			
			public const int com_facebook_loginview_log_out_action = 2131886141;
			
			public const int com_facebook_loginview_log_out_button = 2131886142;
			
			public const int com_facebook_loginview_logged_in_as = 2131886143;
			
			public const int com_facebook_loginview_logged_in_using_facebook = 2131886144;
			
			public const int com_facebook_send_button_text = 2131886145;
			
			public const int com_facebook_share_button_text = 2131886146;
			
			public const int com_facebook_smart_device_instructions = 2131886147;
			
			public const int com_facebook_smart_device_instructions_or = 2131886148;
			
			public const int com_facebook_smart_login_confirmation_cancel = 2131886149;
			
			public const int com_facebook_smart_login_confirmation_continue_as = 2131886150;
			
			public const int com_facebook_smart_login_confirmation_title = 2131886151;
			
			public const int com_facebook_tooltip_default = 2131886152;
			
			public const int copy = 2131886171;
			
			public const int copy_toast_msg = 2131886172;
			
			public const int daily_notifications = 2131886173;
			
			public const int default_web_client_id = 2131886174;
			
			public const int delete = 2131886175;
			
			public const int done = 2131886177;
			
			public const int do_you_want_to_share = 2131886176;
			
			public const int email_app = 2131886178;
			
			public const int empty = 2131886179;
			
			public const int en_au_female = 2131886180;
			
			public const int en_au_male = 2131886181;
			
			public const int en_ca_female = 2131886182;
			
			public const int en_ca_male = 2131886183;
			
			public const int en_gb_female = 2131886184;
			
			public const int en_gb_male = 2131886185;
			
			public const int en_in_female = 2131886186;
			
			public const int en_in_male = 2131886187;
			
			public const int en_us_female = 2131886188;
			
			public const int en_us_male = 2131886189;
			
			public const int es_es_female = 2131886190;
			
			public const int es_es_male = 2131886191;
			
			public const int es_mx_female = 2131886192;
			
			public const int es_mx_male = 2131886193;
			
			public const int expand_button_title = 2131886194;
			
			public const int fab_transformation_scrim_behavior = 2131886195;
			
			public const int fab_transformation_sheet_behavior = 2131886196;
			
			public const int facebook_app_id = 2131886197;
			
			public const int fallback_menu_item_copy_link = 2131886198;
			
			public const int fallback_menu_item_open_in_browser = 2131886199;
			
			public const int fallback_menu_item_share_link = 2131886200;
			
			public const int favorites = 2131886201;
			
			public const int favourites_list_empty = 2131886202;
			
			public const int fcm_fallback_notification_channel_label = 2131886203;
			
			public const int feedback = 2131886204;
			
			public const int file_provider_authority = 2131886205;
			
			public const int firebase_database_url = 2131886206;
			
			public const int fr_ca_female = 2131886207;
			
			public const int fr_ca_male = 2131886208;
			
			public const int fr_fr_female = 2131886209;
			
			public const int fr_fr_male = 2131886210;
			
			public const int free = 2131886211;
			
			public const int gcm_defaultSenderId = 2131886212;
			
			public const int google_api_key = 2131886213;
			
			public const int google_app_id = 2131886214;
			
			public const int google_crash_reporting_api_key = 2131886215;
			
			public const int google_storage_bucket = 2131886216;
			
			public const int hide_bottom_view_on_scroll_behavior = 2131886217;
			
			public const int lb_control_display_fast_forward_multiplier = 2131886218;
			
			public const int lb_control_display_rewind_multiplier = 2131886219;
			
			public const int lb_guidedaction_continue_title = 2131886220;
			
			public const int lb_guidedaction_finish_title = 2131886221;
			
			public const int lb_media_player_error = 2131886222;
			
			public const int lb_navigation_menu_contentDescription = 2131886223;
			
			public const int lb_onboarding_accessibility_next = 2131886224;
			
			public const int lb_onboarding_get_started = 2131886225;
			
			public const int lb_playback_controls_closed_captioning_disable = 2131886226;
			
			public const int lb_playback_controls_closed_captioning_enable = 2131886227;
			
			public const int lb_playback_controls_fast_forward = 2131886228;
			
			public const int lb_playback_controls_fast_forward_multiplier = 2131886229;
			
			public const int lb_playback_controls_hidden = 2131886230;
			
			public const int lb_playback_controls_high_quality_disable = 2131886231;
			
			public const int lb_playback_controls_high_quality_enable = 2131886232;
			
			public const int lb_playback_controls_more_actions = 2131886233;
			
			public const int lb_playback_controls_pause = 2131886234;
			
			public const int lb_playback_controls_picture_in_picture = 2131886235;
			
			public const int lb_playback_controls_play = 2131886236;
			
			public const int lb_playback_controls_repeat_all = 2131886237;
			
			public const int lb_playback_controls_repeat_none = 2131886238;
			
			public const int lb_playback_controls_repeat_one = 2131886239;
			
			public const int lb_playback_controls_rewind = 2131886240;
			
			public const int lb_playback_controls_rewind_multiplier = 2131886241;
			
			public const int lb_playback_controls_shown = 2131886242;
			
			public const int lb_playback_controls_shuffle_disable = 2131886243;
			
			public const int lb_playback_controls_shuffle_enable = 2131886244;
			
			public const int lb_playback_controls_skip_next = 2131886245;
			
			public const int lb_playback_controls_skip_previous = 2131886246;
			
			public const int lb_playback_controls_thumb_down = 2131886247;
			
			public const int lb_playback_controls_thumb_down_outline = 2131886248;
			
			public const int lb_playback_controls_thumb_up = 2131886249;
			
			public const int lb_playback_controls_thumb_up_outline = 2131886250;
			
			public const int lb_playback_time_separator = 2131886251;
			
			public const int lb_search_bar_hint = 2131886252;
			
			public const int lb_search_bar_hint_speech = 2131886253;
			
			public const int lb_search_bar_hint_with_title = 2131886254;
			
			public const int lb_search_bar_hint_with_title_speech = 2131886255;
			
			public const int legal_data = 2131886256;
			
			public const int legal_infomation = 2131886257;
			
			public const int library_name = 2131886258;
			
			public const int message_was_sent = 2131886259;
			
			public const int mtrl_chip_close_icon_content_description = 2131886260;
			
			public const int next = 2131886261;
			
			public const int nothing_here = 2131886264;
			
			public const int notification = 2131886265;
			
			public const int not_set = 2131886263;
			
			public const int noun = 2131886266;
			
			public const int no_thanks = 2131886262;
			
			public const int number = 2131886267;
			
			public const int or = 2131886268;
			
			public const int orb_search_action = 2131886269;
			
			public const int password_toggle_content_description = 2131886270;
			
			public const int path_password_eye = 2131886271;
			
			public const int path_password_eye_mask_strike_through = 2131886272;
			
			public const int path_password_eye_mask_visible = 2131886273;
			
			public const int path_password_strike_through = 2131886274;
			
			public const int popular_words = 2131886275;
			
			public const int preference_copied = 2131886276;
			
			public const int previous = 2131886277;
			
			public const int project_id = 2131886278;
			
			public const int pronoun = 2131886279;
			
			public const int pt_br_female = 2131886280;
			
			public const int pt_br_male = 2131886281;
			
			public const int pt_pt_female = 2131886282;
			
			public const int random = 2131886283;
			
			public const int rate_the_app = 2131886284;
			
			public const int recommend = 2131886285;
			
			public const int remind_later = 2131886286;
			
			public const int resume = 2131886287;
			
			public const int reveal_new_word = 2131886288;
			
			public const int ru_ru_female = 2131886289;
			
			public const int ru_ru_male = 2131886290;
			
			public const int s1 = 2131886291;
			
			public const int s2 = 2131886292;
			
			public const int s3 = 2131886293;
			
			public const int s4 = 2131886294;
			
			public const int s5 = 2131886295;
			
			public const int s6 = 2131886296;
			
			public const int s7 = 2131886297;
			
			public const int search = 2131886298;
			
			public const int search_menu_title = 2131886299;
			
			public const int search_with_google = 2131886300;
			
			public const int send = 2131886301;
			
			public const int set_amplitude_api_key = 2131886302;
			
			public const int set_app_version = 2131886303;
			
			public const int set_appsflyer_dev_key = 2131886304;
			
			public const int set_cdn_url = 2131886305;
			
			public const int set_default_voice_language = 2131886306;
			
			public const int set_is_pro_version = 2131886307;
			
			public const int set_language = 2131886308;
			
			public const int set_locale = 2131886309;
			
			public const int set_new_api_url = 2131886310;
			
			public const int set_share_link_url = 2131886311;
			
			public const int set_yandex_api_key = 2131886312;
			
			public const int settings = 2131886313;
			
			public const int share_message = 2131886314;
			
			public const int share_with_friends = 2131886315;
			
			public const int sharing_text = 2131886316;
			
			public const int sound_language = 2131886317;
			
			public const int speak_now = 2131886318;
			
			public const int start_adding_words = 2131886319;
			
			public const int status_bar_notification_info_overflow = 2131886320;
			
			public const int suggest_word = 2131886321;
			
			public const int suggest_word_description = 2131886322;
			
			public const int suggested_word = 2131886323;
			
			public const int suggested_word_exists = 2131886324;
			
			public const int suggested_word_sent = 2131886325;
			
			public const int summary_collapsed_preference_list = 2131886326;
			
			public const int thank_you = 2131886327;
			
			public const int today = 2131886328;
			
			public const int today_word = 2131886329;
			
			public const int tomorrow_word_description = 2131886330;
			
			public const int turn_off_ads = 2131886331;
			
			public const int v7_preference_off = 2131886332;
			
			public const int v7_preference_on = 2131886333;
			
			public const int verb = 2131886334;
			
			public const int version = 2131886335;
			
			public const int vkontakte = 2131886336;
			
			public const int voice_search_lang = 2131886337;
			
			public const int vote = 2131886338;
			
			public const int vote2 = 2131886339;
			
			public const int vote_email_subject = 2131886340;
			
			public const int vote_message = 2131886341;
			
			public const int wait_please = 2131886342;
			
			public const int watch_video_ad = 2131886343;
			
			public const int word_list = 2131886344;
			
			public const int word_of_the_day = 2131886345;
			
			public const int word_of_the_day_updating_base = 2131886346;
			
			public const int words = 2131886347;
			
			public const int your_email = 2131886348;
			
			public const int AmplitudeApiKey = 2131886349;
			
			public const int API_Key_Yandex = 2131886350;
			
			public const int AppsFlyerDevKey = 2131886351;
			
			public const int AppVersion = 2131886352;
			
			public const int CdnURL = 2131886353;
			
			public const int DefaultVoiceLanguage = 2131886354;
			
			public const int fb_app_id = 2131886355;
			
			public const int IsPro = 2131886356;
			
			public const int Language = 2131886357;
			
			public const int Link_ShareLinkURL = 2131886358;
			
			public const int NewApiURL = 2131886359;
			
			public const int settings_voice_language_title = 2131886360;
			
			public const int sharing_text_quiz = 2131886361;
			
			public const int sound_title = 2131886362;
			
			public const int wotd_all_words = 2131886364;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
