namespace WordOfTheDay.Droid
{
    public partial class Resource
    {
        public partial class Attribute
        {
            public const int state_discount = 2130903040;

            static Attribute()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Attribute()
            {
            }
        }

        public class Boolean
        {
            public const int abc_action_bar_embed_tabs = 2130968576;
            public const int abc_config_actionMenuItemAllCaps = 2130968577;
            public const int config_materialPreferenceIconSpaceReserved = 2130968578;
            public const int mtrl_btn_textappearance_all_caps = 2130968579;

            static Boolean()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Boolean()
            {
            }
        }

        public class Color
        {
            public const int abc_background_cache_hint_selector_material_dark = 2131034112;
            public const int abc_background_cache_hint_selector_material_light = 2131034113;
            public const int abc_btn_colored_borderless_text_material = 2131034114;
            public const int abc_btn_colored_text_material = 2131034115;
            public const int abc_color_highlight_material = 2131034116;
            public const int abc_decor_view_status_guard = 2131034117;
            public const int abc_decor_view_status_guard_light = 2131034118;
            public const int abc_hint_foreground_material_dark = 2131034119;
            public const int abc_hint_foreground_material_light = 2131034120;
            public const int abc_primary_text_disable_only_material_dark = 2131034121;
            public const int abc_primary_text_disable_only_material_light = 2131034122;
            public const int abc_primary_text_material_dark = 2131034123;
            public const int abc_primary_text_material_light = 2131034124;
            public const int abc_search_url_text = 2131034125;
            public const int abc_search_url_text_normal = 2131034126;
            public const int abc_search_url_text_pressed = 2131034127;
            public const int abc_search_url_text_selected = 2131034128;
            public const int abc_secondary_text_material_dark = 2131034129;
            public const int abc_secondary_text_material_light = 2131034130;
            public const int abc_tint_btn_checkable = 2131034131;
            public const int abc_tint_default = 2131034132;
            public const int abc_tint_edittext = 2131034133;
            public const int abc_tint_seek_thumb = 2131034134;
            public const int abc_tint_spinner = 2131034135;
            public const int abc_tint_switch_track = 2131034136;
            public const int accent_material_dark = 2131034137;
            public const int accent_material_light = 2131034138;
            public const int androidx_core_ripple_material_light = 2131034139;
            public const int androidx_core_secondary_text_default_material_light = 2131034140;
            public const int background_floating_material_dark = 2131034141;
            public const int background_floating_material_light = 2131034142;
            public const int background_material_dark = 2131034143;
            public const int background_material_light = 2131034144;
            public const int bright_foreground_disabled_material_dark = 2131034145;
            public const int bright_foreground_disabled_material_light = 2131034146;
            public const int bright_foreground_inverse_material_dark = 2131034147;
            public const int bright_foreground_inverse_material_light = 2131034148;
            public const int bright_foreground_material_dark = 2131034149;
            public const int bright_foreground_material_light = 2131034150;
            public const int browser_actions_bg_grey = 2131034151;
            public const int browser_actions_divider_color = 2131034152;
            public const int browser_actions_text_color = 2131034153;
            public const int browser_actions_title_color = 2131034154;
            public const int button_material_dark = 2131034155;
            public const int button_material_light = 2131034156;
            public const int call_notification_answer_color = 2131034157;
            public const int call_notification_decline_color = 2131034158;
            public const int cardview_dark_background = 2131034159;
            public const int cardview_light_background = 2131034160;
            public const int cardview_shadow_end_color = 2131034161;
            public const int cardview_shadow_start_color = 2131034162;
            public const int color_accent = 2131034163;
            public const int color_accent_opacity_10 = 2131034164;
            public const int color_accent_opacity_15 = 2131034165;
            public const int color_black_opacity_40 = 2131034166;
            public const int color_control_highlight = 2131034167;
            public const int color_dark_button_text = 2131034168;
            public const int color_dark_grey = 2131034169;
            public const int color_green = 2131034170;
            public const int color_grey = 2131034171;
            public const int color_light_bg = 2131034172;
            public const int color_primary = 2131034173;
            public const int color_primary_dark = 2131034174;
            public const int color_red = 2131034175;
            public const int color_tab_text_default = 2131034176;
            public const int color_yellow = 2131034177;
            public const int color_yellow_transparent = 2131034178;
            public const int common_google_signin_btn_text_dark = 2131034196;
            public const int common_google_signin_btn_text_dark_default = 2131034197;
            public const int common_google_signin_btn_text_dark_disabled = 2131034198;
            public const int common_google_signin_btn_text_dark_focused = 2131034199;
            public const int common_google_signin_btn_text_dark_pressed = 2131034200;
            public const int common_google_signin_btn_text_light = 2131034201;
            public const int common_google_signin_btn_text_light_default = 2131034202;
            public const int common_google_signin_btn_text_light_disabled = 2131034203;
            public const int common_google_signin_btn_text_light_focused = 2131034204;
            public const int common_google_signin_btn_text_light_pressed = 2131034205;
            public const int common_google_signin_btn_tint = 2131034206;
            public const int com_facebook_blue = 2131034179;
            public const int com_facebook_button_background_color = 2131034180;
            public const int com_facebook_button_background_color_disabled = 2131034181;
            public const int com_facebook_button_background_color_pressed = 2131034182;
            public const int com_facebook_button_send_background_color = 2131034183;
            public const int com_facebook_button_send_background_color_pressed = 2131034184;
            public const int com_facebook_button_text_color = 2131034185;
            public const int com_facebook_device_auth_text = 2131034186;
            public const int com_facebook_likeboxcountview_border_color = 2131034187;
            public const int com_facebook_likeboxcountview_text_color = 2131034188;
            public const int com_facebook_likeview_text_color = 2131034189;
            public const int com_facebook_messenger_blue = 2131034190;
            public const int com_facebook_primary_button_disabled_text_color = 2131034191;
            public const int com_facebook_primary_button_pressed_text_color = 2131034192;
            public const int com_facebook_primary_button_text_color = 2131034193;
            public const int com_facebook_send_button_text_color = 2131034194;
            public const int com_smart_login_code = 2131034195;
            public const int design_bottom_navigation_shadow_color = 2131034207;
            public const int design_default_color_primary = 2131034208;
            public const int design_default_color_primary_dark = 2131034209;
            public const int design_error = 2131034210;
            public const int design_fab_shadow_end_color = 2131034211;
            public const int design_fab_shadow_mid_color = 2131034212;
            public const int design_fab_shadow_start_color = 2131034213;
            public const int design_fab_stroke_end_inner_color = 2131034214;
            public const int design_fab_stroke_end_outer_color = 2131034215;
            public const int design_fab_stroke_top_inner_color = 2131034216;
            public const int design_fab_stroke_top_outer_color = 2131034217;
            public const int design_snackbar_background_color = 2131034218;
            public const int design_tint_password_toggle = 2131034219;
            public const int dim_foreground_disabled_material_dark = 2131034220;
            public const int dim_foreground_disabled_material_light = 2131034221;
            public const int dim_foreground_material_dark = 2131034222;
            public const int dim_foreground_material_light = 2131034223;
            public const int error_color_material_dark = 2131034224;
            public const int error_color_material_light = 2131034225;
            public const int foreground_material_dark = 2131034226;
            public const int foreground_material_light = 2131034227;
            public const int highlighted_text_material_dark = 2131034228;
            public const int highlighted_text_material_light = 2131034229;
            public const int lb_action_text_color = 2131034230;
            public const int lb_background_protection = 2131034231;
            public const int lb_basic_card_bg_color = 2131034232;
            public const int lb_basic_card_content_text_color = 2131034233;
            public const int lb_basic_card_info_bg_color = 2131034234;
            public const int lb_basic_card_title_text_color = 2131034235;
            public const int lb_browse_header_color = 2131034236;
            public const int lb_browse_header_description_color = 2131034237;
            public const int lb_browse_title_color = 2131034238;
            public const int lb_control_button_color = 2131034239;
            public const int lb_control_button_text = 2131034240;
            public const int lb_default_brand_color = 2131034241;
            public const int lb_default_brand_color_dark = 2131034242;
            public const int lb_default_search_color = 2131034243;
            public const int lb_default_search_icon_color = 2131034244;
            public const int lb_details_description_body_color = 2131034245;
            public const int lb_details_description_color = 2131034246;
            public const int lb_details_overview_bg_color = 2131034247;
            public const int lb_error_background_color_opaque = 2131034248;
            public const int lb_error_background_color_translucent = 2131034249;
            public const int lb_error_message = 2131034250;
            public const int lb_grey = 2131034251;
            public const int lb_guidedactions_background = 2131034252;
            public const int lb_guidedactions_background_dark = 2131034253;
            public const int lb_guidedactions_item_unselected_text_color = 2131034254;
            public const int lb_list_item_unselected_text_color = 2131034255;
            public const int lb_media_background_color = 2131034256;
            public const int lb_page_indicator_arrow_background = 2131034257;
            public const int lb_page_indicator_arrow_shadow = 2131034258;
            public const int lb_page_indicator_dot = 2131034259;
            public const int lb_playback_background_progress_color = 2131034260;
            public const int lb_playback_controls_background_dark = 2131034261;
            public const int lb_playback_controls_background_light = 2131034262;
            public const int lb_playback_controls_time_text_color = 2131034263;
            public const int lb_playback_icon_highlight_no_theme = 2131034264;
            public const int lb_playback_media_row_highlight_color = 2131034265;
            public const int lb_playback_media_row_separator_highlight_color = 2131034266;
            public const int lb_playback_now_playing_bar_color = 2131034267;
            public const int lb_playback_progress_color_no_theme = 2131034268;
            public const int lb_playback_progress_secondary_color_no_theme = 2131034269;
            public const int lb_playback_secondary_progress_color = 2131034270;
            public const int lb_preference_item_category_text_color = 2131034271;
            public const int lb_search_bar_hint = 2131034272;
            public const int lb_search_bar_hint_speech_mode = 2131034273;
            public const int lb_search_bar_text = 2131034274;
            public const int lb_search_bar_text_speech_mode = 2131034275;
            public const int lb_search_plate_hint_text_color = 2131034276;
            public const int lb_speech_orb_not_recording = 2131034277;
            public const int lb_speech_orb_not_recording_icon = 2131034278;
            public const int lb_speech_orb_not_recording_pulsed = 2131034279;
            public const int lb_speech_orb_recording = 2131034280;
            public const int lb_tv_white = 2131034281;
            public const int lb_view_dim_mask_color = 2131034282;
            public const int material_blue_grey_800 = 2131034283;
            public const int material_blue_grey_900 = 2131034284;
            public const int material_blue_grey_950 = 2131034285;
            public const int material_deep_teal_200 = 2131034286;
            public const int material_deep_teal_500 = 2131034287;
            public const int material_grey_100 = 2131034288;
            public const int material_grey_300 = 2131034289;
            public const int material_grey_50 = 2131034290;
            public const int material_grey_600 = 2131034291;
            public const int material_grey_800 = 2131034292;
            public const int material_grey_850 = 2131034293;
            public const int material_grey_900 = 2131034294;
            public const int mcv_text_date_dark = 2131034295;
            public const int mcv_text_date_light = 2131034296;
            public const int mtrl_bottom_nav_colored_item_tint = 2131034297;
            public const int mtrl_bottom_nav_item_tint = 2131034298;
            public const int mtrl_btn_bg_color_disabled = 2131034299;
            public const int mtrl_btn_bg_color_selector = 2131034300;
            public const int mtrl_btn_ripple_color = 2131034301;
            public const int mtrl_btn_stroke_color_selector = 2131034302;
            public const int mtrl_btn_text_btn_ripple_color = 2131034303;
            public const int mtrl_btn_text_color_disabled = 2131034304;
            public const int mtrl_btn_text_color_selector = 2131034305;
            public const int mtrl_btn_transparent_bg_color = 2131034306;
            public const int mtrl_chip_background_color = 2131034307;
            public const int mtrl_chip_close_icon_tint = 2131034308;
            public const int mtrl_chip_ripple_color = 2131034309;
            public const int mtrl_chip_text_color = 2131034310;
            public const int mtrl_fab_ripple_color = 2131034311;
            public const int mtrl_scrim_color = 2131034312;
            public const int mtrl_tabs_colored_ripple_color = 2131034313;
            public const int mtrl_tabs_icon_color_selector = 2131034314;
            public const int mtrl_tabs_icon_color_selector_colored = 2131034315;
            public const int mtrl_tabs_legacy_text_color_selector = 2131034316;
            public const int mtrl_tabs_ripple_color = 2131034317;
            public const int mtrl_textinput_default_box_stroke_color = 2131034319;
            public const int mtrl_textinput_disabled_color = 2131034320;
            public const int mtrl_textinput_filled_box_default_background_color = 2131034321;
            public const int mtrl_textinput_hovered_box_stroke_color = 2131034322;
            public const int mtrl_text_btn_text_color_selector = 2131034318;
            public const int nav_item_color_state = 2131034323;
            public const int notification_action_color_filter = 2131034324;
            public const int notification_icon_bg_color = 2131034325;
            public const int notification_material_background_media_default_color = 2131034326;
            public const int preference_fallback_accent_color = 2131034327;
            public const int primary_dark_material_dark = 2131034328;
            public const int primary_dark_material_light = 2131034329;
            public const int primary_material_dark = 2131034330;
            public const int primary_material_light = 2131034331;
            public const int primary_text_default_material_dark = 2131034332;
            public const int primary_text_default_material_light = 2131034333;
            public const int primary_text_disabled_material_dark = 2131034334;
            public const int primary_text_disabled_material_light = 2131034335;
            public const int ripple_material_dark = 2131034336;
            public const int ripple_material_light = 2131034337;
            public const int secondary_text_default_material_dark = 2131034338;
            public const int secondary_text_default_material_light = 2131034339;
            public const int secondary_text_disabled_material_dark = 2131034340;
            public const int secondary_text_disabled_material_light = 2131034341;
            public const int switch_thumb_disabled_material_dark = 2131034342;
            public const int switch_thumb_disabled_material_light = 2131034343;
            public const int switch_thumb_material_dark = 2131034344;
            public const int switch_thumb_material_light = 2131034345;
            public const int switch_thumb_normal_material_dark = 2131034346;
            public const int switch_thumb_normal_material_light = 2131034347;
            public const int tooltip_background_dark = 2131034348;
            public const int tooltip_background_light = 2131034349;
            public const int widget_button_default = 2131034350;
            public const int widget_button_pressed = 2131034351;
            public const int background_quaternary_light = 2131034352;
            public const int blue_status_bar = 2131034353;
            public const int colorPrimaryDark = 2131034354;
            public const int green = 2131034355;
            public const int ligth_brown = 2131034356;
            public const int model_primary = 2131034357;
            public const int tabtextcolor = 2131034358;
            public const int wordListFragmentTab = 2131034359;
            public const int wordListFragmentTabSelected = 2131034360;

            static Color()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Color()
            {
            }
        }
    }
}
