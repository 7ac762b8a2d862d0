#pragma warning disable 1591

namespace WordOfTheDay.Droid {
    public partial class Resource {
        public partial class Id {
            
            // aapt resource value: 0x7F090011
            public const int accelerate = 2131361809;
            
            // aapt resource value: 0x7F090012
            public const int accessibility_action_clickable_span = 2131361810;
            
            // aapt resource value: 0x7F090013
            public const int accessibility_custom_action_0 = 2131361811;
            
            // aapt resource value: 0x7F090014
            public const int accessibility_custom_action_1 = 2131361812;
            
            // aapt resource value: 0x7F090015
            public const int accessibility_custom_action_10 = 2131361813;
            
            // aapt resource value: 0x7F090016
            public const int accessibility_custom_action_11 = 2131361814;
            
            // aapt resource value: 0x7F090017
            public const int accessibility_custom_action_12 = 2131361815;
            
            // aapt resource value: 0x7F090018
            public const int accessibility_custom_action_13 = 2131361816;
            
            // aapt resource value: 0x7F090019
            public const int accessibility_custom_action_14 = 2131361817;
            
            // aapt resource value: 0x7F09001A
            public const int accessibility_custom_action_15 = 2131361818;
            
            // aapt resource value: 0x7F09001B
            public const int accessibility_custom_action_16 = 2131361819;
            
            // aapt resource value: 0x7F09001C
            public const int accessibility_custom_action_17 = 2131361820;
            
            // aapt resource value: 0x7F09001D
            public const int accessibility_custom_action_18 = 2131361821;
            
            // aapt resource value: 0x7F09001E
            public const int accessibility_custom_action_19 = 2131361822;
            
            // aapt resource value: 0x7F09001F
            public const int accessibility_custom_action_2 = 2131361823;
            
            // aapt resource value: 0x7F090020
            public const int accessibility_custom_action_20 = 2131361824;
            
            // aapt resource value: 0x7F090021
            public const int accessibility_custom_action_21 = 2131361825;
            
            // aapt resource value: 0x7F090022
            public const int accessibility_custom_action_22 = 2131361826;
            
            // aapt resource value: 0x7F090023
            public const int accessibility_custom_action_23 = 2131361827;
            
            // aapt resource value: 0x7F090024
            public const int accessibility_custom_action_24 = 2131361828;
            
            // aapt resource value: 0x7F090025
            public const int accessibility_custom_action_25 = 2131361829;
            
            // aapt resource value: 0x7F090026
            public const int accessibility_custom_action_26 = 2131361830;
            
            // aapt resource value: 0x7F090027
            public const int accessibility_custom_action_27 = 2131361831;
            
            // aapt resource value: 0x7F090028
            public const int accessibility_custom_action_28 = 2131361832;
            
            // aapt resource value: 0x7F090029
            public const int accessibility_custom_action_29 = 2131361833;
            
            // aapt resource value: 0x7F09002A
            public const int accessibility_custom_action_3 = 2131361834;
            
            // aapt resource value: 0x7F09002B
            public const int accessibility_custom_action_30 = 2131361835;
            
            // aapt resource value: 0x7F09002C
            public const int accessibility_custom_action_31 = 2131361836;
            
            // aapt resource value: 0x7F09002D
            public const int accessibility_custom_action_4 = 2131361837;
            
            // aapt resource value: 0x7F09002E
            public const int accessibility_custom_action_5 = 2131361838;
            
            // aapt resource value: 0x7F09002F
            public const int accessibility_custom_action_6 = 2131361839;
            
            // aapt resource value: 0x7F090030
            public const int accessibility_custom_action_7 = 2131361840;
            
            // aapt resource value: 0x7F090031
            public const int accessibility_custom_action_8 = 2131361841;
            
            // aapt resource value: 0x7F090032
            public const int accessibility_custom_action_9 = 2131361842;
            
            // aapt resource value: 0x7F090033
            public const int action = 2131361843;
            
            // aapt resource value: 0x7F090034
            public const int action0 = 2131361844;
            
            // aapt resource value: 0x7F090035
            public const int action1 = 2131361845;
            
            // aapt resource value: 0x7F090036
            public const int action2 = 2131361846;
            
            // aapt resource value: 0x7F090037
            public const int action3 = 2131361847;
            
            // aapt resource value: 0x7F090038
            public const int action4 = 2131361848;
            
            // aapt resource value: 0x7F090039
            public const int actionDown = 2131361849;
            
            // aapt resource value: 0x7F09003A
            public const int actionDownUp = 2131361850;
            
            // aapt resource value: 0x7F09003B
            public const int actionIcon = 2131361851;
            
            // aapt resource value: 0x7F090051
            public const int actions = 2131361873;
            
            // aapt resource value: 0x7F09003C
            public const int actionUp = 2131361852;
            
            // aapt resource value: 0x7F09003D
            public const int action_bar = 2131361853;
            
            // aapt resource value: 0x7F09003E
            public const int action_bar_activity_content = 2131361854;
            
            // aapt resource value: 0x7F09003F
            public const int action_bar_container = 2131361855;
            
            // aapt resource value: 0x7F090040
            public const int action_bar_root = 2131361856;
            
            // aapt resource value: 0x7F090041
            public const int action_bar_spinner = 2131361857;
            
            // aapt resource value: 0x7F090042
            public const int action_bar_subtitle = 2131361858;
            
            // aapt resource value: 0x7F090043
            public const int action_bar_title = 2131361859;
            
            // aapt resource value: 0x7F090044
            public const int action_container = 2131361860;
            
            // aapt resource value: 0x7F090045
            public const int action_context_bar = 2131361861;
            
            // aapt resource value: 0x7F090046
            public const int action_divider = 2131361862;
            
            // aapt resource value: 0x7F090047
            public const int action_fragment = 2131361863;
            
            // aapt resource value: 0x7F090048
            public const int action_fragment_background = 2131361864;
            
            // aapt resource value: 0x7F090049
            public const int action_fragment_root = 2131361865;
            
            // aapt resource value: 0x7F09004A
            public const int action_image = 2131361866;
            
            // aapt resource value: 0x7F09004B
            public const int action_menu_divider = 2131361867;
            
            // aapt resource value: 0x7F09004C
            public const int action_menu_presenter = 2131361868;
            
            // aapt resource value: 0x7F09004D
            public const int action_mode_bar = 2131361869;
            
            // aapt resource value: 0x7F09004E
            public const int action_mode_bar_stub = 2131361870;
            
            // aapt resource value: 0x7F09004F
            public const int action_mode_close_button = 2131361871;
            
            // aapt resource value: 0x7F090050
            public const int action_text = 2131361872;
            
            // aapt resource value: 0x7F090052
            public const int activated = 2131361874;
            
            // aapt resource value: 0x7F090053
            public const int activity_chooser_view_content = 2131361875;
            
            // aapt resource value: 0x7F090054
            public const int add = 2131361876;
            
            // aapt resource value: 0x7F090055
            public const int adjust_height = 2131361877;
            
            // aapt resource value: 0x7F090056
            public const int adjust_width = 2131361878;
            
            // aapt resource value: 0x7F090057
            public const int alertTitle = 2131361879;
            
            // aapt resource value: 0x7F090058
            public const int aligned = 2131361880;
            
            // aapt resource value: 0x7F090059
            public const int all = 2131361881;
            
            // aapt resource value: 0x7F09005A
            public const int allStates = 2131361882;
            
            // aapt resource value: 0x7F090000
            public const int ALT = 2131361792;
            
            // aapt resource value: 0x7F09005B
            public const int always = 2131361883;
            
            // aapt resource value: 0x7F09005C
            public const int androidx_window_activity_scope = 2131361884;
            
            // aapt resource value: 0x7F09005D
            public const int animateToEnd = 2131361885;
            
            // aapt resource value: 0x7F09005E
            public const int animateToStart = 2131361886;
            
            // aapt resource value: 0x7F09005F
            public const int animation = 2131361887;
            
            // aapt resource value: 0x7F090061
            public const int anticipate = 2131361889;
            
            // aapt resource value: 0x7F090060
            public const int antiClockwise = 2131361888;
            
            // aapt resource value: 0x7F090062
            public const int appbar = 2131361890;
            
            // aapt resource value: 0x7F090063
            public const int asConfigured = 2131361891;
            
            // aapt resource value: 0x7F090064
            public const int async = 2131361892;
            
            // aapt resource value: 0x7F090065
            public const int auto = 2131361893;
            
            // aapt resource value: 0x7F090066
            public const int autoComplete = 2131361894;
            
            // aapt resource value: 0x7F090067
            public const int autoCompleteToEnd = 2131361895;
            
            // aapt resource value: 0x7F090068
            public const int autoCompleteToStart = 2131361896;
            
            // aapt resource value: 0x7F090069
            public const int automatic = 2131361897;
            
            // aapt resource value: 0x7F09006A
            public const int background = 2131361898;
            
            // aapt resource value: 0x7F09006B
            public const int background_container = 2131361899;
            
            // aapt resource value: 0x7F09006C
            public const int background_imagein = 2131361900;
            
            // aapt resource value: 0x7F09006D
            public const int background_imageout = 2131361901;
            
            // aapt resource value: 0x7F09006E
            public const int badge = 2131361902;
            
            // aapt resource value: 0x7F09006F
            public const int bar1 = 2131361903;
            
            // aapt resource value: 0x7F090070
            public const int bar2 = 2131361904;
            
            // aapt resource value: 0x7F090071
            public const int bar3 = 2131361905;
            
            // aapt resource value: 0x7F090072
            public const int barrier = 2131361906;
            
            // aapt resource value: 0x7F090073
            public const int baseline = 2131361907;
            
            // aapt resource value: 0x7F090075
            public const int beginning = 2131361909;
            
            // aapt resource value: 0x7F090074
            public const int beginOnFirstDraw = 2131361908;
            
            // aapt resource value: 0x7F090076
            public const int bestChoice = 2131361910;
            
            // aapt resource value: 0x7F090077
            public const int bgProgressBar = 2131361911;
            
            // aapt resource value: 0x7F090078
            public const int bg_progress_bar = 2131361912;
            
            // aapt resource value: 0x7F090079
            public const int billingDescription = 2131361913;
            
            // aapt resource value: 0x7F09007A
            public const int blocking = 2131361914;
            
            // aapt resource value: 0x7F09007B
            public const int bottom = 2131361915;
            
            // aapt resource value: 0x7F09007C
            public const int bottomBlock = 2131361916;
            
            // aapt resource value: 0x7F09007D
            public const int bottom_spacer = 2131361917;
            
            // aapt resource value: 0x7F09007E
            public const int bounce = 2131361918;
            
            // aapt resource value: 0x7F09007F
            public const int bounceBoth = 2131361919;
            
            // aapt resource value: 0x7F090080
            public const int bounceEnd = 2131361920;
            
            // aapt resource value: 0x7F090081
            public const int bounceStart = 2131361921;
            
            // aapt resource value: 0x7F090082
            public const int box_count = 2131361922;
            
            // aapt resource value: 0x7F09008C
            public const int browser_actions_header_text = 2131361932;
            
            // aapt resource value: 0x7F09008F
            public const int browser_actions_menu_items = 2131361935;
            
            // aapt resource value: 0x7F09008D
            public const int browser_actions_menu_item_icon = 2131361933;
            
            // aapt resource value: 0x7F09008E
            public const int browser_actions_menu_item_text = 2131361934;
            
            // aapt resource value: 0x7F090090
            public const int browser_actions_menu_view = 2131361936;
            
            // aapt resource value: 0x7F090083
            public const int browse_container_dock = 2131361923;
            
            // aapt resource value: 0x7F090084
            public const int browse_dummy = 2131361924;
            
            // aapt resource value: 0x7F090085
            public const int browse_frame = 2131361925;
            
            // aapt resource value: 0x7F090086
            public const int browse_grid = 2131361926;
            
            // aapt resource value: 0x7F090087
            public const int browse_grid_dock = 2131361927;
            
            // aapt resource value: 0x7F090088
            public const int browse_headers = 2131361928;
            
            // aapt resource value: 0x7F090089
            public const int browse_headers_dock = 2131361929;
            
            // aapt resource value: 0x7F09008A
            public const int browse_headers_root = 2131361930;
            
            // aapt resource value: 0x7F09008B
            public const int browse_title_group = 2131361931;
            
            // aapt resource value: 0x7F090091
            public const int btn_fb = 2131361937;
            
            // aapt resource value: 0x7F090092
            public const int btn_more = 2131361938;
            
            // aapt resource value: 0x7F090093
            public const int btn_twitter = 2131361939;
            
            // aapt resource value: 0x7F090094
            public const int btn_whatsapp = 2131361940;
            
            // aapt resource value: 0x7F090095
            public const int button = 2131361941;
            
            // aapt resource value: 0x7F090096
            public const int buttonPanel = 2131361942;
            
            // aapt resource value: 0x7F090097
            public const int button_feedback = 2131361943;
            
            // aapt resource value: 0x7F090098
            public const int button_notification_time = 2131361944;
            
            // aapt resource value: 0x7F090099
            public const int button_rate_app = 2131361945;
            
            // aapt resource value: 0x7F09009A
            public const int button_start = 2131361946;
            
            // aapt resource value: 0x7F09009B
            public const int button_suggest_word = 2131361947;
            
            // aapt resource value: 0x7F09009C
            public const int button_voice = 2131361948;
            
            // aapt resource value: 0x7F09009D
            public const int cache_measures = 2131361949;
            
            // aapt resource value: 0x7F09009E
            public const int calendar_footer_container = 2131361950;
            
            // aapt resource value: 0x7F09009F
            public const int calendar_view = 2131361951;
            
            // aapt resource value: 0x7F0900A0
            public const int callMeasure = 2131361952;
            
            // aapt resource value: 0x7F0900A1
            public const int cancel_action = 2131361953;
            
            // aapt resource value: 0x7F0900A2
            public const int cancel_button = 2131361954;
            
            // aapt resource value: 0x7F0900A3
            public const int carryVelocity = 2131361955;
            
            // aapt resource value: 0x7F0900A4
            public const int center = 2131361956;
            
            // aapt resource value: 0x7F0900A5
            public const int centerBlock = 2131361957;
            
            // aapt resource value: 0x7F0900A6
            public const int center_horizontal = 2131361958;
            
            // aapt resource value: 0x7F0900A7
            public const int center_vertical = 2131361959;
            
            // aapt resource value: 0x7F0900A8
            public const int chain = 2131361960;
            
            // aapt resource value: 0x7F0900A9
            public const int chain2 = 2131361961;
            
            // aapt resource value: 0x7F0900AA
            public const int chains = 2131361962;
            
            // aapt resource value: 0x7F0900AB
            public const int checkbox = 2131361963;
            
            // aapt resource value: 0x7F0900AC
            public const int @checked = 2131361964;
            
            // aapt resource value: 0x7F0900AD
            public const int chronometer = 2131361965;
            
            // aapt resource value: 0x7F0900AE
            public const int circle = 2131361966;
            
            // aapt resource value: 0x7F0900AF
            public const int clip_horizontal = 2131361967;
            
            // aapt resource value: 0x7F0900B0
            public const int clip_vertical = 2131361968;
            
            // aapt resource value: 0x7F0900B1
            public const int clockwise = 2131361969;
            
            // aapt resource value: 0x7F0900B2
            public const int close = 2131361970;
            
            // aapt resource value: 0x7F0900B3
            public const int closest = 2131361971;
            
            // aapt resource value: 0x7F0900B4
            public const int collapseActionView = 2131361972;
            
            // aapt resource value: 0x7F0900B5
            public const int column = 2131361973;
            
            // aapt resource value: 0x7F0900B6
            public const int column_reverse = 2131361974;
            
            // aapt resource value: 0x7F090111
            public const int expanded_menu = 2131362065;
            
            // aapt resource value: 0x7F090110
            public const int expand_activities_button = 2131362064;
            
            // aapt resource value: 0x7F0900B7
            public const int com_facebook_device_auth_instructions = 2131361975;
            
            // aapt resource value: 0x7F0900B8
            public const int com_facebook_fragment_container = 2131361976;
            
            // aapt resource value: 0x7F0900B9
            public const int com_facebook_login_fragment_progress_bar = 2131361977;
            
            // aapt resource value: 0x7F0900BA
            public const int com_facebook_smart_instructions_0 = 2131361978;
            
            // aapt resource value: 0x7F0900BB
            public const int com_facebook_smart_instructions_or = 2131361979;
            
            // aapt resource value: 0x7F0900BC
            public const int confirmation_code = 2131361980;
            
            // aapt resource value: 0x7F0900BD
            public const int constraint = 2131361981;
            
            // aapt resource value: 0x7F0900BE
            public const int container = 2131361982;
            
            // aapt resource value: 0x7F0900BF
            public const int container_list = 2131361983;
            
            // aapt resource value: 0x7F0900C0
            public const int content = 2131361984;
            
            // aapt resource value: 0x7F090002
            public const int Content = 2131361794;
            
            // aapt resource value: 0x7F0900C1
            public const int contentPanel = 2131361985;
            
            // aapt resource value: 0x7F0900C2
            public const int content_container = 2131361986;
            
            // aapt resource value: 0x7F0900C3
            public const int content_fragment = 2131361987;
            
            // aapt resource value: 0x7F0900C4
            public const int content_frame = 2131361988;
            
            // aapt resource value: 0x7F0900C5
            public const int content_text = 2131361989;
            
            // aapt resource value: 0x7F0900C6
            public const int continuousVelocity = 2131361990;
            
            // aapt resource value: 0x7F0900C8
            public const int controls_card = 2131361992;
            
            // aapt resource value: 0x7F0900C9
            public const int controls_card_right_panel = 2131361993;
            
            // aapt resource value: 0x7F0900CA
            public const int controls_container = 2131361994;
            
            // aapt resource value: 0x7F0900CB
            public const int controls_dock = 2131361995;
            
            // aapt resource value: 0x7F0900C7
            public const int control_bar = 2131361991;
            
            // aapt resource value: 0x7F0900CC
            public const int coordinator = 2131361996;
            
            // aapt resource value: 0x7F0900CD
            public const int coordinator_layout = 2131361997;
            
            // aapt resource value: 0x7F0900CE
            public const int coordinator_layout_list = 2131361998;
            
            // aapt resource value: 0x7F0900CF
            public const int cos = 2131361999;
            
            // aapt resource value: 0x7F0900D0
            public const int crown = 2131362000;
            
            // aapt resource value: 0x7F090001
            public const int CTRL = 2131361793;
            
            // aapt resource value: 0x7F0900D1
            public const int currentState = 2131362001;
            
            // aapt resource value: 0x7F0900D2
            public const int current_time = 2131362002;
            
            // aapt resource value: 0x7F0900D3
            public const int custom = 2131362003;
            
            // aapt resource value: 0x7F0900D4
            public const int customPanel = 2131362004;
            
            // aapt resource value: 0x7F0900D5
            public const int dark = 2131362005;
            
            // aapt resource value: 0x7F0900D6
            public const int decelerate = 2131362006;
            
            // aapt resource value: 0x7F0900D7
            public const int decelerateAndComplete = 2131362007;
            
            // aapt resource value: 0x7F0900D9
            public const int decorated_disabled = 2131362009;
            
            // aapt resource value: 0x7F0900D8
            public const int decor_content_parent = 2131362008;
            
            // aapt resource value: 0x7F0900DB
            public const int default_activity_button = 2131362011;
            
            // aapt resource value: 0x7F0900DA
            public const int defaultStrategy = 2131362010;
            
            // aapt resource value: 0x7F0900DC
            public const int defaults = 2131362012;
            
            // aapt resource value: 0x7F0900DD
            public const int deltaRelative = 2131362013;
            
            // aapt resource value: 0x7F0900DE
            public const int dependency_ordering = 2131362014;
            
            // aapt resource value: 0x7F0900DF
            public const int description = 2131362015;
            
            // aapt resource value: 0x7F0900E0
            public const int description_dock = 2131362016;
            
            // aapt resource value: 0x7F0900E1
            public const int design_bottom_sheet = 2131362017;
            
            // aapt resource value: 0x7F0900E2
            public const int design_menu_item_action_area = 2131362018;
            
            // aapt resource value: 0x7F0900E3
            public const int design_menu_item_action_area_stub = 2131362019;
            
            // aapt resource value: 0x7F0900E4
            public const int design_menu_item_text = 2131362020;
            
            // aapt resource value: 0x7F0900E5
            public const int design_navigation_view = 2131362021;
            
            // aapt resource value: 0x7F0900E6
            public const int details_background_view = 2131362022;
            
            // aapt resource value: 0x7F0900E7
            public const int details_fragment_root = 2131362023;
            
            // aapt resource value: 0x7F0900E8
            public const int details_frame = 2131362024;
            
            // aapt resource value: 0x7F0900E9
            public const int details_overview = 2131362025;
            
            // aapt resource value: 0x7F0900EA
            public const int details_overview_actions = 2131362026;
            
            // aapt resource value: 0x7F0900EB
            public const int details_overview_actions_background = 2131362027;
            
            // aapt resource value: 0x7F0900EC
            public const int details_overview_description = 2131362028;
            
            // aapt resource value: 0x7F0900ED
            public const int details_overview_image = 2131362029;
            
            // aapt resource value: 0x7F0900EE
            public const int details_overview_right_panel = 2131362030;
            
            // aapt resource value: 0x7F0900EF
            public const int details_root = 2131362031;
            
            // aapt resource value: 0x7F0900F0
            public const int details_rows_dock = 2131362032;
            
            // aapt resource value: 0x7F0900F1
            public const int dialog1 = 2131362033;
            
            // aapt resource value: 0x7F0900F2
            public const int dialog2 = 2131362034;
            
            // aapt resource value: 0x7F0900F3
            public const int dialog_button = 2131362035;
            
            // aapt resource value: 0x7F0900F4
            public const int dialog_container = 2131362036;
            
            // aapt resource value: 0x7F0900F5
            public const int dimensions = 2131362037;
            
            // aapt resource value: 0x7F0900F6
            public const int direct = 2131362038;
            
            // aapt resource value: 0x7F0900F7
            public const int disableHome = 2131362039;
            
            // aapt resource value: 0x7F0900F8
            public const int disableIntraAutoTransition = 2131362040;
            
            // aapt resource value: 0x7F0900F9
            public const int disablePostScroll = 2131362041;
            
            // aapt resource value: 0x7F0900FA
            public const int disableScroll = 2131362042;
            
            // aapt resource value: 0x7F0900FB
            public const int discount = 2131362043;
            
            // aapt resource value: 0x7F0900FC
            public const int dragAnticlockwise = 2131362044;
            
            // aapt resource value: 0x7F0900FD
            public const int dragClockwise = 2131362045;
            
            // aapt resource value: 0x7F0900FE
            public const int dragDown = 2131362046;
            
            // aapt resource value: 0x7F0900FF
            public const int dragEnd = 2131362047;
            
            // aapt resource value: 0x7F090100
            public const int dragLeft = 2131362048;
            
            // aapt resource value: 0x7F090101
            public const int dragRight = 2131362049;
            
            // aapt resource value: 0x7F090102
            public const int dragStart = 2131362050;
            
            // aapt resource value: 0x7F090103
            public const int dragUp = 2131362051;
            
            // aapt resource value: 0x7F090104
            public const int dummy = 2131362052;
            
            // aapt resource value: 0x7F090105
            public const int easeIn = 2131362053;
            
            // aapt resource value: 0x7F090106
            public const int easeInOut = 2131362054;
            
            // aapt resource value: 0x7F090107
            public const int easeOut = 2131362055;
            
            // aapt resource value: 0x7F090108
            public const int east = 2131362056;
            
            // aapt resource value: 0x7F090109
            public const int edit_query = 2131362057;
            
            // aapt resource value: 0x7F09010A
            public const int end = 2131362058;
            
            // aapt resource value: 0x7F09010B
            public const int end_padder = 2131362059;
            
            // aapt resource value: 0x7F09010C
            public const int enterAlways = 2131362060;
            
            // aapt resource value: 0x7F09010D
            public const int enterAlwaysCollapsed = 2131362061;
            
            // aapt resource value: 0x7F09010E
            public const int error_frame = 2131362062;
            
            // aapt resource value: 0x7F09010F
            public const int exitUntilCollapsed = 2131362063;
            
            // aapt resource value: 0x7F090112
            public const int extra = 2131362066;
            
            // aapt resource value: 0x7F090113
            public const int extra_badge = 2131362067;
            
            // aapt resource value: 0x7F090114
            public const int fade_out_edge = 2131362068;
            
            // aapt resource value: 0x7F090115
            public const int fastscroller = 2131362069;
            
            // aapt resource value: 0x7F090116
            public const int fastscroller_bubble = 2131362070;
            
            // aapt resource value: 0x7F090117
            public const int fastscroller_handle = 2131362071;
            
            // aapt resource value: 0x7F090118
            public const int fill = 2131362072;
            
            // aapt resource value: 0x7F09011B
            public const int filled = 2131362075;
            
            // aapt resource value: 0x7F090119
            public const int fill_horizontal = 2131362073;
            
            // aapt resource value: 0x7F09011A
            public const int fill_vertical = 2131362074;
            
            // aapt resource value: 0x7F09011C
            public const int @fixed = 2131362076;
            
            // aapt resource value: 0x7F09011D
            public const int flex_end = 2131362077;
            
            // aapt resource value: 0x7F09011E
            public const int flex_start = 2131362078;
            
            // aapt resource value: 0x7F09011F
            public const int flip = 2131362079;
            
            // aapt resource value: 0x7F090120
            public const int foreground_container = 2131362080;
            
            // aapt resource value: 0x7F090121
            public const int forever = 2131362081;
            
            // aapt resource value: 0x7F090122
            public const int fragment_calendar_container = 2131362082;
            
            // aapt resource value: 0x7F090123
            public const int fragment_container_view_tag = 2131362083;
            
            // aapt resource value: 0x7F090124
            public const int fragment_list_pager_container = 2131362084;
            
            // aapt resource value: 0x7F090125
            public const int fragment_settings_container = 2131362085;
            
            // aapt resource value: 0x7F090126
            public const int fragment_word_container = 2131362086;
            
            // aapt resource value: 0x7F090127
            public const int friday = 2131362087;
            
            // aapt resource value: 0x7F090128
            public const int frost = 2131362088;
            
            // aapt resource value: 0x7F090003
            public const int FUNCTION = 2131361795;
            
            // aapt resource value: 0x7F090129
            public const int ghost_view = 2131362089;
            
            // aapt resource value: 0x7F09012A
            public const int ghost_view_holder = 2131362090;
            
            // aapt resource value: 0x7F09012B
            public const int gone = 2131362091;
            
            // aapt resource value: 0x7F09012C
            public const int graph = 2131362092;
            
            // aapt resource value: 0x7F09012D
            public const int graph_wrap = 2131362093;
            
            // aapt resource value: 0x7F09012E
            public const int grid_frame = 2131362094;
            
            // aapt resource value: 0x7F09012F
            public const int group_divider = 2131362095;
            
            // aapt resource value: 0x7F090130
            public const int grouping = 2131362096;
            
            // aapt resource value: 0x7F090131
            public const int groups = 2131362097;
            
            // aapt resource value: 0x7F090132
            public const int guidance_breadcrumb = 2131362098;
            
            // aapt resource value: 0x7F090133
            public const int guidance_container = 2131362099;
            
            // aapt resource value: 0x7F090134
            public const int guidance_description = 2131362100;
            
            // aapt resource value: 0x7F090135
            public const int guidance_icon = 2131362101;
            
            // aapt resource value: 0x7F090136
            public const int guidance_title = 2131362102;
            
            // aapt resource value: 0x7F090137
            public const int guideBottom = 2131362103;
            
            // aapt resource value: 0x7F090138
            public const int guideCenter = 2131362104;
            
            // aapt resource value: 0x7F090139
            public const int guideLeft = 2131362105;
            
            // aapt resource value: 0x7F09013A
            public const int guideRight = 2131362106;
            
            // aapt resource value: 0x7F09013B
            public const int guideTop = 2131362107;
            
            // aapt resource value: 0x7F09013C
            public const int guidedactions_activator_item = 2131362108;
            
            // aapt resource value: 0x7F09013D
            public const int guidedactions_content = 2131362109;
            
            // aapt resource value: 0x7F09013E
            public const int guidedactions_content2 = 2131362110;
            
            // aapt resource value: 0x7F09013F
            public const int guidedactions_item_checkmark = 2131362111;
            
            // aapt resource value: 0x7F090140
            public const int guidedactions_item_chevron = 2131362112;
            
            // aapt resource value: 0x7F090141
            public const int guidedactions_item_content = 2131362113;
            
            // aapt resource value: 0x7F090142
            public const int guidedactions_item_description = 2131362114;
            
            // aapt resource value: 0x7F090143
            public const int guidedactions_item_icon = 2131362115;
            
            // aapt resource value: 0x7F090144
            public const int guidedactions_item_title = 2131362116;
            
            // aapt resource value: 0x7F090145
            public const int guidedactions_list = 2131362117;
            
            // aapt resource value: 0x7F090146
            public const int guidedactions_list2 = 2131362118;
            
            // aapt resource value: 0x7F090147
            public const int guidedactions_list_background = 2131362119;
            
            // aapt resource value: 0x7F090148
            public const int guidedactions_list_background2 = 2131362120;
            
            // aapt resource value: 0x7F090149
            public const int guidedactions_root = 2131362121;
            
            // aapt resource value: 0x7F09014A
            public const int guidedactions_root2 = 2131362122;
            
            // aapt resource value: 0x7F09014B
            public const int guidedactions_sub_list = 2131362123;
            
            // aapt resource value: 0x7F09014C
            public const int guidedactions_sub_list_background = 2131362124;
            
            // aapt resource value: 0x7F09014D
            public const int guidedstep_background = 2131362125;
            
            // aapt resource value: 0x7F09014E
            public const int guidedstep_background_view_root = 2131362126;
            
            // aapt resource value: 0x7F09014F
            public const int guidedstep_root = 2131362127;
            
            // aapt resource value: 0x7F090151
            public const int hardware = 2131362129;
            
            // aapt resource value: 0x7F090152
            public const int home = 2131362130;
            
            // aapt resource value: 0x7F090153
            public const int homeAsUp = 2131362131;
            
            // aapt resource value: 0x7F090154
            public const int honorRequest = 2131362132;
            
            // aapt resource value: 0x7F090155
            public const int horizontal = 2131362133;
            
            // aapt resource value: 0x7F090156
            public const int horizontal_only = 2131362134;
            
            // aapt resource value: 0x7F090157
            public const int hovercard_panel = 2131362135;
            
            // aapt resource value: 0x7F090150
            public const int hSep = 2131362128;
            
            // aapt resource value: 0x7F090158
            public const int ib_advert = 2131362136;
            
            // aapt resource value: 0x7F090159
            public const int ib_back_search = 2131362137;
            
            // aapt resource value: 0x7F09015A
            public const int ib_clear = 2131362138;
            
            // aapt resource value: 0x7F09015B
            public const int ib_clear_request = 2131362139;
            
            // aapt resource value: 0x7F09015C
            public const int ib_random = 2131362140;
            
            // aapt resource value: 0x7F09015D
            public const int ib_share = 2131362141;
            
            // aapt resource value: 0x7F09015E
            public const int ib_voice_search = 2131362142;
            
            // aapt resource value: 0x7F09015F
            public const int icon = 2131362143;
            
            // aapt resource value: 0x7F090004
            public const int IconOnLeft = 2131361796;
            
            // aapt resource value: 0x7F090005
            public const int IconOnRight = 2131361797;
            
            // aapt resource value: 0x7F090160
            public const int icon_frame = 2131362144;
            
            // aapt resource value: 0x7F090161
            public const int icon_group = 2131362145;
            
            // aapt resource value: 0x7F090162
            public const int icon_only = 2131362146;
            
            // aapt resource value: 0x7F090163
            public const int ifRoom = 2131362147;
            
            // aapt resource value: 0x7F090164
            public const int ignore = 2131362148;
            
            // aapt resource value: 0x7F090165
            public const int ignoreRequest = 2131362149;
            
            // aapt resource value: 0x7F090166
            public const int image = 2131362150;
            
            // aapt resource value: 0x7F090006
            public const int ImageOnly = 2131361798;
            
            // aapt resource value: 0x7F090167
            public const int image_btn_close = 2131362151;
            
            // aapt resource value: 0x7F090168
            public const int image_listen_button = 2131362152;
            
            // aapt resource value: 0x7F090169
            public const int image_logo = 2131362153;
            
            // aapt resource value: 0x7F09016A
            public const int immediateStop = 2131362154;
            
            // aapt resource value: 0x7F09016B
            public const int included = 2131362155;
            
            // aapt resource value: 0x7F09016C
            public const int info = 2131362156;
            
            // aapt resource value: 0x7F09016D
            public const int infoOver = 2131362157;
            
            // aapt resource value: 0x7F09016E
            public const int infoUnder = 2131362158;
            
            // aapt resource value: 0x7F09016F
            public const int infoUnderWithExtra = 2131362159;
            
            // aapt resource value: 0x7F090170
            public const int info_field = 2131362160;
            
            // aapt resource value: 0x7F090171
            public const int initial = 2131362161;
            
            // aapt resource value: 0x7F090172
            public const int inline = 2131362162;
            
            // aapt resource value: 0x7F090173
            public const int inputExtractAccessories = 2131362163;
            
            // aapt resource value: 0x7F090174
            public const int inputExtractAction = 2131362164;
            
            // aapt resource value: 0x7F090175
            public const int invisible = 2131362165;
            
            // aapt resource value: 0x7F090176
            public const int is_pooling_container_tag = 2131362166;
            
            // aapt resource value: 0x7F090177
            public const int italic = 2131362167;
            
            // aapt resource value: 0x7F090178
            public const int item_touch_helper_previous_elevation = 2131362168;
            
            // aapt resource value: 0x7F090179
            public const int jumpToEnd = 2131362169;
            
            // aapt resource value: 0x7F09017A
            public const int jumpToStart = 2131362170;
            
            // aapt resource value: 0x7F09017B
            public const int label = 2131362171;
            
            // aapt resource value: 0x7F09017C
            public const int labeled = 2131362172;
            
            // aapt resource value: 0x7F09017D
            public const int largeLabel = 2131362173;
            
            // aapt resource value: 0x7F09017E
            public const int layout = 2131362174;
            
            // aapt resource value: 0x7F09017F
            public const int layout_btn_close = 2131362175;
            
            // aapt resource value: 0x7F090180
            public const int lb_action_button = 2131362176;
            
            // aapt resource value: 0x7F090181
            public const int lb_control_closed_captioning = 2131362177;
            
            // aapt resource value: 0x7F090182
            public const int lb_control_fast_forward = 2131362178;
            
            // aapt resource value: 0x7F090183
            public const int lb_control_fast_rewind = 2131362179;
            
            // aapt resource value: 0x7F090184
            public const int lb_control_high_quality = 2131362180;
            
            // aapt resource value: 0x7F090185
            public const int lb_control_more_actions = 2131362181;
            
            // aapt resource value: 0x7F090186
            public const int lb_control_picture_in_picture = 2131362182;
            
            // aapt resource value: 0x7F090187
            public const int lb_control_play_pause = 2131362183;
            
            // aapt resource value: 0x7F090188
            public const int lb_control_repeat = 2131362184;
            
            // aapt resource value: 0x7F090189
            public const int lb_control_shuffle = 2131362185;
            
            // aapt resource value: 0x7F09018A
            public const int lb_control_skip_next = 2131362186;
            
            // aapt resource value: 0x7F09018B
            public const int lb_control_skip_previous = 2131362187;
            
            // aapt resource value: 0x7F09018C
            public const int lb_control_thumbs_down = 2131362188;
            
            // aapt resource value: 0x7F09018D
            public const int lb_control_thumbs_up = 2131362189;
            
            // aapt resource value: 0x7F09018E
            public const int lb_details_description_body = 2131362190;
            
            // aapt resource value: 0x7F09018F
            public const int lb_details_description_subtitle = 2131362191;
            
            // aapt resource value: 0x7F090190
            public const int lb_details_description_title = 2131362192;
            
            // aapt resource value: 0x7F090191
            public const int lb_focus_animator = 2131362193;
            
            // aapt resource value: 0x7F090192
            public const int lb_guidedstep_background = 2131362194;
            
            // aapt resource value: 0x7F090193
            public const int lb_parallax_source = 2131362195;
            
            // aapt resource value: 0x7F090194
            public const int lb_results_frame = 2131362196;
            
            // aapt resource value: 0x7F090195
            public const int lb_row_container_header_dock = 2131362197;
            
            // aapt resource value: 0x7F090196
            public const int lb_search_bar = 2131362198;
            
            // aapt resource value: 0x7F090197
            public const int lb_search_bar_badge = 2131362199;
            
            // aapt resource value: 0x7F090198
            public const int lb_search_bar_items = 2131362200;
            
            // aapt resource value: 0x7F090199
            public const int lb_search_bar_speech_orb = 2131362201;
            
            // aapt resource value: 0x7F09019A
            public const int lb_search_frame = 2131362202;
            
            // aapt resource value: 0x7F09019B
            public const int lb_search_text_editor = 2131362203;
            
            // aapt resource value: 0x7F09019C
            public const int lb_shadow_focused = 2131362204;
            
            // aapt resource value: 0x7F09019D
            public const int lb_shadow_impl = 2131362205;
            
            // aapt resource value: 0x7F09019E
            public const int lb_shadow_normal = 2131362206;
            
            // aapt resource value: 0x7F09019F
            public const int lb_slide_transition_value = 2131362207;
            
            // aapt resource value: 0x7F0901A0
            public const int left = 2131362208;
            
            // aapt resource value: 0x7F0901A1
            public const int legacy = 2131362209;
            
            // aapt resource value: 0x7F0901A2
            public const int light = 2131362210;
            
            // aapt resource value: 0x7F0901A3
            public const int line1 = 2131362211;
            
            // aapt resource value: 0x7F0901A4
            public const int line3 = 2131362212;
            
            // aapt resource value: 0x7F0901A5
            public const int linear = 2131362213;
            
            // aapt resource value: 0x7F0901A6
            public const int listMode = 2131362214;
            
            // aapt resource value: 0x7F0901A7
            public const int list_item = 2131362215;
            
            // aapt resource value: 0x7F0901A8
            public const int list_searched = 2131362216;
            
            // aapt resource value: 0x7F0901A9
            public const int loader = 2131362217;
            
            // aapt resource value: 0x7F0901AA
            public const int locale = 2131362218;
            
            // aapt resource value: 0x7F0901AB
            public const int logo = 2131362219;
            
            // aapt resource value: 0x7F0901AC
            public const int lottie_layer_name = 2131362220;
            
            // aapt resource value: 0x7F0901AD
            public const int ltr = 2131362221;
            
            // aapt resource value: 0x7F0901AE
            public const int main = 2131362222;
            
            // aapt resource value: 0x7F0901AF
            public const int mainOnly = 2131362223;
            
            // aapt resource value: 0x7F0901B0
            public const int main_content = 2131362224;
            
            // aapt resource value: 0x7F0901B1
            public const int main_icon = 2131362225;
            
            // aapt resource value: 0x7F0901B2
            public const int main_image = 2131362226;
            
            // aapt resource value: 0x7F0901B3
            public const int masked = 2131362227;
            
            // aapt resource value: 0x7F0901B4
            public const int match_constraint = 2131362228;
            
            // aapt resource value: 0x7F0901B5
            public const int match_parent = 2131362229;
            
            // aapt resource value: 0x7F0901B6
            public const int maxLines = 2131362230;
            
            // aapt resource value: 0x7F0901B7
            public const int mcv_pager = 2131362231;
            
            // aapt resource value: 0x7F0901B8
            public const int mediaItemActionsContainer = 2131362232;
            
            // aapt resource value: 0x7F0901B9
            public const int mediaItemDetails = 2131362233;
            
            // aapt resource value: 0x7F0901BA
            public const int mediaItemDuration = 2131362234;
            
            // aapt resource value: 0x7F0901BB
            public const int mediaItemName = 2131362235;
            
            // aapt resource value: 0x7F0901BC
            public const int mediaItemNumberViewFlipper = 2131362236;
            
            // aapt resource value: 0x7F0901BD
            public const int mediaItemRow = 2131362237;
            
            // aapt resource value: 0x7F0901BE
            public const int mediaListHeader = 2131362238;
            
            // aapt resource value: 0x7F0901BF
            public const int mediaRowSelector = 2131362239;
            
            // aapt resource value: 0x7F0901C0
            public const int mediaRowSeparator = 2131362240;
            
            // aapt resource value: 0x7F0901C1
            public const int media_actions = 2131362241;
            
            // aapt resource value: 0x7F0901C2
            public const int media_controller_compat_view_tag = 2131362242;
            
            // aapt resource value: 0x7F0901C3
            public const int menu_calendar = 2131362243;
            
            // aapt resource value: 0x7F0901C4
            public const int menu_list = 2131362244;
            
            // aapt resource value: 0x7F0901C5
            public const int menu_settings = 2131362245;
            
            // aapt resource value: 0x7F0901C6
            public const int menu_word = 2131362246;
            
            // aapt resource value: 0x7F0901C7
            public const int message = 2131362247;
            
            // aapt resource value: 0x7F0901C8
            public const int message1 = 2131362248;
            
            // aapt resource value: 0x7F0901C9
            public const int message2 = 2131362249;
            
            // aapt resource value: 0x7F090007
            public const int META = 2131361799;
            
            // aapt resource value: 0x7F0901CA
            public const int middle = 2131362250;
            
            // aapt resource value: 0x7F0901CB
            public const int mini = 2131362251;
            
            // aapt resource value: 0x7F0901CC
            public const int monday = 2131362252;
            
            // aapt resource value: 0x7F0901CD
            public const int month = 2131362253;
            
            // aapt resource value: 0x7F0901CE
            public const int more_actions_dock = 2131362254;
            
            // aapt resource value: 0x7F0901CF
            public const int motion_base = 2131362255;
            
            // aapt resource value: 0x7F0901D0
            public const int mtrl_child_content_container = 2131362256;
            
            // aapt resource value: 0x7F0901D1
            public const int mtrl_internal_children_alpha_tag = 2131362257;
            
            // aapt resource value: 0x7F0901D2
            public const int multiply = 2131362258;
            
            // aapt resource value: 0x7F090008
            public const int MvvmCrossTagId = 2131361800;
            
            // aapt resource value: 0x7F090009
            public const int MvxBindingTagUnique = 2131361801;
            
            // aapt resource value: 0x7F0901D3
            public const int navigation_header_container = 2131362259;
            
            // aapt resource value: 0x7F0901D4
            public const int navigator_container = 2131362260;
            
            // aapt resource value: 0x7F0901D5
            public const int never = 2131362261;
            
            // aapt resource value: 0x7F0901D6
            public const int neverCompleteToEnd = 2131362262;
            
            // aapt resource value: 0x7F0901D7
            public const int neverCompleteToStart = 2131362263;
            
            // aapt resource value: 0x7F0901D8
            public const int next = 2131362264;
            
            // aapt resource value: 0x7F0901D9
            public const int no = 2131362265;
            
            // aapt resource value: 0x7F0901DC
            public const int none = 2131362268;
            
            // aapt resource value: 0x7F0901DB
            public const int nonExistent = 2131362267;
            
            // aapt resource value: 0x7F0901DD
            public const int normal = 2131362269;
            
            // aapt resource value: 0x7F0901DE
            public const int north = 2131362270;
            
            // aapt resource value: 0x7F0901DA
            public const int noState = 2131362266;
            
            // aapt resource value: 0x7F0901DF
            public const int notification_background = 2131362271;
            
            // aapt resource value: 0x7F0901E0
            public const int notification_main_column = 2131362272;
            
            // aapt resource value: 0x7F0901E1
            public const int notification_main_column_container = 2131362273;
            
            // aapt resource value: 0x7F0901E2
            public const int nowrap = 2131362274;
            
            // aapt resource value: 0x7F09000A
            public const int NO_DEBUG = 2131361802;
            
            // aapt resource value: 0x7F0901E3
            public const int off = 2131362275;
            
            // aapt resource value: 0x7F0901E4
            public const int offer = 2131362276;
            
            // aapt resource value: 0x7F0901E5
            public const int offerEnds = 2131362277;
            
            // aapt resource value: 0x7F0901E6
            public const int offerTimer = 2131362278;
            
            // aapt resource value: 0x7F0901E7
            public const int on = 2131362279;
            
            // aapt resource value: 0x7F0901E9
            public const int onboarding = 2131362281;
            
            // aapt resource value: 0x7F0901EA
            public const int onboarding_fragment_root = 2131362282;
            
            // aapt resource value: 0x7F0901E8
            public const int onInterceptTouchReturnSwipe = 2131362280;
            
            // aapt resource value: 0x7F0901EB
            public const int open_graph = 2131362283;
            
            // aapt resource value: 0x7F0901EC
            public const int other_months = 2131362284;
            
            // aapt resource value: 0x7F0901EE
            public const int outline = 2131362286;
            
            // aapt resource value: 0x7F0901ED
            public const int out_of_range = 2131362285;
            
            // aapt resource value: 0x7F0901EF
            public const int overshoot = 2131362287;
            
            // aapt resource value: 0x7F0901F0
            public const int packed = 2131362288;
            
            // aapt resource value: 0x7F0901F1
            public const int page = 2131362289;
            
            // aapt resource value: 0x7F0901F4
            public const int pager = 2131362292;
            
            // aapt resource value: 0x7F0901F2
            public const int page_container = 2131362290;
            
            // aapt resource value: 0x7F0901F3
            public const int page_indicator = 2131362291;
            
            // aapt resource value: 0x7F0901F5
            public const int parallax = 2131362293;
            
            // aapt resource value: 0x7F0901F6
            public const int parent = 2131362294;
            
            // aapt resource value: 0x7F0901F7
            public const int parentPanel = 2131362295;
            
            // aapt resource value: 0x7F0901F8
            public const int parentRelative = 2131362296;
            
            // aapt resource value: 0x7F0901F9
            public const int parent_matrix = 2131362297;
            
            // aapt resource value: 0x7F0901FA
            public const int path = 2131362298;
            
            // aapt resource value: 0x7F0901FB
            public const int pathRelative = 2131362299;
            
            // aapt resource value: 0x7F0901FC
            public const int paused = 2131362300;
            
            // aapt resource value: 0x7F0901FD
            public const int percent = 2131362301;
            
            // aapt resource value: 0x7F0901FE
            public const int picker = 2131362302;
            
            // aapt resource value: 0x7F0901FF
            public const int pin = 2131362303;
            
            // aapt resource value: 0x7F090200
            public const int playback_controls_dock = 2131362304;
            
            // aapt resource value: 0x7F090201
            public const int playback_fragment_background = 2131362305;
            
            // aapt resource value: 0x7F090202
            public const int playback_fragment_root = 2131362306;
            
            // aapt resource value: 0x7F090203
            public const int playback_progress = 2131362307;
            
            // aapt resource value: 0x7F090204
            public const int playing = 2131362308;
            
            // aapt resource value: 0x7F090205
            public const int pooling_container_listener_holder_tag = 2131362309;
            
            // aapt resource value: 0x7F090206
            public const int position = 2131362310;
            
            // aapt resource value: 0x7F090207
            public const int postLayout = 2131362311;
            
            // aapt resource value: 0x7F090208
            public const int premium = 2131362312;
            
            // aapt resource value: 0x7F090209
            public const int premiumImage = 2131362313;
            
            // aapt resource value: 0x7F09020A
            public const int premiumImageArrow = 2131362314;
            
            // aapt resource value: 0x7F09020B
            public const int premiumImageCheck = 2131362315;
            
            // aapt resource value: 0x7F09020C
            public const int premiumLabel = 2131362316;
            
            // aapt resource value: 0x7F09020D
            public const int premiumProgress = 2131362317;
            
            // aapt resource value: 0x7F09020E
            public const int premiumText = 2131362318;
            
            // aapt resource value: 0x7F09020F
            public const int price = 2131362319;
            
            // aapt resource value: 0x7F090210
            public const int priceDescription = 2131362320;
            
            // aapt resource value: 0x7F090211
            public const int price_description = 2131362321;
            
            // aapt resource value: 0x7F090212
            public const int privacyPolicy = 2131362322;
            
            // aapt resource value: 0x7F090213
            public const int productView1 = 2131362323;
            
            // aapt resource value: 0x7F090214
            public const int productView2 = 2131362324;
            
            // aapt resource value: 0x7F090215
            public const int productView3 = 2131362325;
            
            // aapt resource value: 0x7F090216
            public const int products = 2131362326;
            
            // aapt resource value: 0x7F090217
            public const int progress_bar = 2131362327;
            
            // aapt resource value: 0x7F090218
            public const int progress_circular = 2131362328;
            
            // aapt resource value: 0x7F090219
            public const int progress_horizontal = 2131362329;
            
            // aapt resource value: 0x7F09021A
            public const int radio = 2131362330;
            
            // aapt resource value: 0x7F09021B
            public const int ratio = 2131362331;
            
            // aapt resource value: 0x7F09021C
            public const int rectangles = 2131362332;
            
            // aapt resource value: 0x7F09021E
            public const int recyclerview = 2131362334;
            
            // aapt resource value: 0x7F09021F
            public const int recyclerview_container = 2131362335;
            
            // aapt resource value: 0x7F09021D
            public const int recycler_view = 2131362333;
            
            // aapt resource value: 0x7F090220
            public const int report_drawn = 2131362336;
            
            // aapt resource value: 0x7F090221
            public const int restart = 2131362337;
            
            // aapt resource value: 0x7F090222
            public const int reverse = 2131362338;
            
            // aapt resource value: 0x7F090223
            public const int reverseSawtooth = 2131362339;
            
            // aapt resource value: 0x7F090224
            public const int right = 2131362340;
            
            // aapt resource value: 0x7F090225
            public const int right_icon = 2131362341;
            
            // aapt resource value: 0x7F090226
            public const int right_side = 2131362342;
            
            // aapt resource value: 0x7F090227
            public const int row = 2131362343;
            
            // aapt resource value: 0x7F090228
            public const int row_content = 2131362344;
            
            // aapt resource value: 0x7F090229
            public const int row_header = 2131362345;
            
            // aapt resource value: 0x7F09022A
            public const int row_header_description = 2131362346;
            
            // aapt resource value: 0x7F09022B
            public const int row_reverse = 2131362347;
            
            // aapt resource value: 0x7F09022C
            public const int rtl = 2131362348;
            
            // aapt resource value: 0x7F09022D
            public const int rv_search_results = 2131362349;
            
            // aapt resource value: 0x7F09022E
            public const int saturday = 2131362350;
            
            // aapt resource value: 0x7F09022F
            public const int save_non_transition_alpha = 2131362351;
            
            // aapt resource value: 0x7F090230
            public const int save_overlay_view = 2131362352;
            
            // aapt resource value: 0x7F090231
            public const int sawtooth = 2131362353;
            
            // aapt resource value: 0x7F090232
            public const int scale_frame = 2131362354;
            
            // aapt resource value: 0x7F090233
            public const int screen = 2131362355;
            
            // aapt resource value: 0x7F090234
            public const int scroll = 2131362356;
            
            // aapt resource value: 0x7F090238
            public const int scrollable = 2131362360;
            
            // aapt resource value: 0x7F090235
            public const int scrollIndicatorDown = 2131362357;
            
            // aapt resource value: 0x7F090236
            public const int scrollIndicatorUp = 2131362358;
            
            // aapt resource value: 0x7F090237
            public const int scrollView = 2131362359;
            
            // aapt resource value: 0x7F090239
            public const int search_badge = 2131362361;
            
            // aapt resource value: 0x7F09023A
            public const int search_bar = 2131362362;
            
            // aapt resource value: 0x7F09023B
            public const int search_button = 2131362363;
            
            // aapt resource value: 0x7F09023C
            public const int search_close_btn = 2131362364;
            
            // aapt resource value: 0x7F09023D
            public const int search_edit_frame = 2131362365;
            
            // aapt resource value: 0x7F09023E
            public const int search_go_btn = 2131362366;
            
            // aapt resource value: 0x7F09023F
            public const int search_mag_icon = 2131362367;
            
            // aapt resource value: 0x7F090240
            public const int search_orb = 2131362368;
            
            // aapt resource value: 0x7F090241
            public const int search_plate = 2131362369;
            
            // aapt resource value: 0x7F090242
            public const int search_src_text = 2131362370;
            
            // aapt resource value: 0x7F090243
            public const int search_voice_btn = 2131362371;
            
            // aapt resource value: 0x7F090244
            public const int secondary_controls_dock = 2131362372;
            
            // aapt resource value: 0x7F090245
            public const int seekbar = 2131362373;
            
            // aapt resource value: 0x7F090246
            public const int seekbar_value = 2131362374;
            
            // aapt resource value: 0x7F090248
            public const int selected = 2131362376;
            
            // aapt resource value: 0x7F090247
            public const int select_dialog_listview = 2131362375;
            
            // aapt resource value: 0x7F090249
            public const int separate_time = 2131362377;
            
            // aapt resource value: 0x7F09024A
            public const int separator = 2131362378;
            
            // aapt resource value: 0x7F09024C
            public const int sharedValueSet = 2131362380;
            
            // aapt resource value: 0x7F09024D
            public const int sharedValueUnset = 2131362381;
            
            // aapt resource value: 0x7F09024B
            public const int share_panel = 2131362379;
            
            // aapt resource value: 0x7F09000B
            public const int SHIFT = 2131361803;
            
            // aapt resource value: 0x7F09024E
            public const int shortcut = 2131362382;
            
            // aapt resource value: 0x7F09024F
            public const int showCustom = 2131362383;
            
            // aapt resource value: 0x7F090250
            public const int showHome = 2131362384;
            
            // aapt resource value: 0x7F090251
            public const int showTitle = 2131362385;
            
            // aapt resource value: 0x7F09000C
            public const int SHOW_ALL = 2131361804;
            
            // aapt resource value: 0x7F09000D
            public const int SHOW_PATH = 2131361805;
            
            // aapt resource value: 0x7F09000E
            public const int SHOW_PROGRESS = 2131361806;
            
            // aapt resource value: 0x7F090252
            public const int sin = 2131362386;
            
            // aapt resource value: 0x7F090253
            public const int skipped = 2131362387;
            
            // aapt resource value: 0x7F090254
            public const int smallLabel = 2131362388;
            
            // aapt resource value: 0x7F090255
            public const int snackbar_action = 2131362389;
            
            // aapt resource value: 0x7F090256
            public const int snackbar_text = 2131362390;
            
            // aapt resource value: 0x7F090257
            public const int snap = 2131362391;
            
            // aapt resource value: 0x7F090258
            public const int snapMargins = 2131362392;
            
            // aapt resource value: 0x7F090259
            public const int software = 2131362393;
            
            // aapt resource value: 0x7F09025A
            public const int south = 2131362394;
            
            // aapt resource value: 0x7F09025E
            public const int spacer = 2131362398;
            
            // aapt resource value: 0x7F09025B
            public const int space_around = 2131362395;
            
            // aapt resource value: 0x7F09025C
            public const int space_between = 2131362396;
            
            // aapt resource value: 0x7F09025D
            public const int space_evenly = 2131362397;
            
            // aapt resource value: 0x7F09025F
            public const int special_effects_controller_view_tag = 2131362399;
            
            // aapt resource value: 0x7F090260
            public const int spinner = 2131362400;
            
            // aapt resource value: 0x7F090261
            public const int spline = 2131362401;
            
            // aapt resource value: 0x7F090262
            public const int split_action_bar = 2131362402;
            
            // aapt resource value: 0x7F090263
            public const int spread = 2131362403;
            
            // aapt resource value: 0x7F090264
            public const int spread_inside = 2131362404;
            
            // aapt resource value: 0x7F090265
            public const int spring = 2131362405;
            
            // aapt resource value: 0x7F090266
            public const int square = 2131362406;
            
            // aapt resource value: 0x7F090267
            public const int src_atop = 2131362407;
            
            // aapt resource value: 0x7F090268
            public const int src_in = 2131362408;
            
            // aapt resource value: 0x7F090269
            public const int src_over = 2131362409;
            
            // aapt resource value: 0x7F09026A
            public const int standard = 2131362410;
            
            // aapt resource value: 0x7F09026B
            public const int stars = 2131362411;
            
            // aapt resource value: 0x7F09026C
            public const int start = 2131362412;
            
            // aapt resource value: 0x7F09026D
            public const int startHorizontal = 2131362413;
            
            // aapt resource value: 0x7F09026E
            public const int startVertical = 2131362414;
            
            // aapt resource value: 0x7F09026F
            public const int staticLayout = 2131362415;
            
            // aapt resource value: 0x7F090270
            public const int staticPostLayout = 2131362416;
            
            // aapt resource value: 0x7F090271
            public const int status_bar_latest_event_content = 2131362417;
            
            // aapt resource value: 0x7F090272
            public const int stop = 2131362418;
            
            // aapt resource value: 0x7F090273
            public const int stretch = 2131362419;
            
            // aapt resource value: 0x7F090276
            public const int submenuarrow = 2131362422;
            
            // aapt resource value: 0x7F090277
            public const int submit_area = 2131362423;
            
            // aapt resource value: 0x7F090274
            public const int subTitle1 = 2131362420;
            
            // aapt resource value: 0x7F090275
            public const int subTitle2 = 2131362421;
            
            // aapt resource value: 0x7F090278
            public const int sunday = 2131362424;
            
            // aapt resource value: 0x7F090279
            public const int supportScrollUp = 2131362425;
            
            // aapt resource value: 0x7F09027A
            public const int switchWidget = 2131362426;
            
            // aapt resource value: 0x7F09000F
            public const int SYM = 2131361807;
            
            // aapt resource value: 0x7F09027B
            public const int tabMode = 2131362427;
            
            // aapt resource value: 0x7F09027C
            public const int tabs = 2131362428;
            
            // aapt resource value: 0x7F09027D
            public const int tabs_list = 2131362429;
            
            // aapt resource value: 0x7F09027E
            public const int tag_accessibility_actions = 2131362430;
            
            // aapt resource value: 0x7F09027F
            public const int tag_accessibility_clickable_spans = 2131362431;
            
            // aapt resource value: 0x7F090280
            public const int tag_accessibility_heading = 2131362432;
            
            // aapt resource value: 0x7F090281
            public const int tag_accessibility_pane_title = 2131362433;
            
            // aapt resource value: 0x7F090282
            public const int tag_on_apply_window_listener = 2131362434;
            
            // aapt resource value: 0x7F090283
            public const int tag_on_receive_content_listener = 2131362435;
            
            // aapt resource value: 0x7F090284
            public const int tag_on_receive_content_mime_types = 2131362436;
            
            // aapt resource value: 0x7F090285
            public const int tag_screen_reader_focusable = 2131362437;
            
            // aapt resource value: 0x7F090286
            public const int tag_state_description = 2131362438;
            
            // aapt resource value: 0x7F090287
            public const int tag_transition_group = 2131362439;
            
            // aapt resource value: 0x7F090288
            public const int tag_unhandled_key_event_manager = 2131362440;
            
            // aapt resource value: 0x7F090289
            public const int tag_unhandled_key_listeners = 2131362441;
            
            // aapt resource value: 0x7F09028A
            public const int tag_window_insets_animation_callback = 2131362442;
            
            // aapt resource value: 0x7F09028B
            public const int termsOfService = 2131362443;
            
            // aapt resource value: 0x7F09028C
            public const int text = 2131362444;
            
            // aapt resource value: 0x7F09028D
            public const int text2 = 2131362445;
            
            // aapt resource value: 0x7F0902AA
            public const int textinput_counter = 2131362474;
            
            // aapt resource value: 0x7F0902AB
            public const int textinput_error = 2131362475;
            
            // aapt resource value: 0x7F0902AC
            public const int textinput_helper_text = 2131362476;
            
            // aapt resource value: 0x7F09028E
            public const int textSpacerNoButtons = 2131362446;
            
            // aapt resource value: 0x7F09028F
            public const int textSpacerNoTitle = 2131362447;
            
            // aapt resource value: 0x7F090290
            public const int textStart = 2131362448;
            
            // aapt resource value: 0x7F090291
            public const int text_app_name = 2131362449;
            
            // aapt resource value: 0x7F090292
            public const int text_app_version = 2131362450;
            
            // aapt resource value: 0x7F090293
            public const int text_calendar_random = 2131362451;
            
            // aapt resource value: 0x7F090294
            public const int text_calendar_today = 2131362452;
            
            // aapt resource value: 0x7F090295
            public const int text_class = 2131362453;
            
            // aapt resource value: 0x7F090296
            public const int text_daily_notifications = 2131362454;
            
            // aapt resource value: 0x7F090297
            public const int text_description = 2131362455;
            
            // aapt resource value: 0x7F090298
            public const int text_examples = 2131362456;
            
            // aapt resource value: 0x7F090299
            public const int text_favourite_def = 2131362457;
            
            // aapt resource value: 0x7F09029A
            public const int text_google_link = 2131362458;
            
            // aapt resource value: 0x7F09029B
            public const int text_input_password_toggle = 2131362459;
            
            // aapt resource value: 0x7F09029C
            public const int text_legal_data = 2131362460;
            
            // aapt resource value: 0x7F09029D
            public const int text_letter = 2131362461;
            
            // aapt resource value: 0x7F09029E
            public const int text_likes_count = 2131362462;
            
            // aapt resource value: 0x7F09029F
            public const int text_search = 2131362463;
            
            // aapt resource value: 0x7F0902A0
            public const int text_search_likes = 2131362464;
            
            // aapt resource value: 0x7F0902A1
            public const int text_search_word = 2131362465;
            
            // aapt resource value: 0x7F0902A2
            public const int text_time = 2131362466;
            
            // aapt resource value: 0x7F0902A3
            public const int text_title = 2131362467;
            
            // aapt resource value: 0x7F0902A4
            public const int text_tomorrow_word_info = 2131362468;
            
            // aapt resource value: 0x7F0902A5
            public const int text_transcription = 2131362469;
            
            // aapt resource value: 0x7F0902A6
            public const int text_voice_label = 2131362470;
            
            // aapt resource value: 0x7F0902A7
            public const int text_voice_selected = 2131362471;
            
            // aapt resource value: 0x7F0902A8
            public const int text_word = 2131362472;
            
            // aapt resource value: 0x7F0902A9
            public const int text_word_date = 2131362473;
            
            // aapt resource value: 0x7F0902AD
            public const int thumbs_row = 2131362477;
            
            // aapt resource value: 0x7F0902AE
            public const int thursday = 2131362478;
            
            // aapt resource value: 0x7F0902AF
            public const int time = 2131362479;
            
            // aapt resource value: 0x7F0902B0
            public const int timePicker = 2131362480;
            
            // aapt resource value: 0x7F0902B1
            public const int title = 2131362481;
            
            // aapt resource value: 0x7F090010
            public const int Title = 2131361808;
            
            // aapt resource value: 0x7F0902B2
            public const int title1 = 2131362482;
            
            // aapt resource value: 0x7F0902B3
            public const int title2 = 2131362483;
            
            // aapt resource value: 0x7F0902B4
            public const int titleDividerNoCustom = 2131362484;
            
            // aapt resource value: 0x7F0902B5
            public const int title_badge = 2131362485;
            
            // aapt resource value: 0x7F0902B6
            public const int title_orb = 2131362486;
            
            // aapt resource value: 0x7F0902B7
            public const int title_template = 2131362487;
            
            // aapt resource value: 0x7F0902B8
            public const int title_text = 2131362488;
            
            // aapt resource value: 0x7F0902B9
            public const int toggle = 2131362489;
            
            // aapt resource value: 0x7F0902BA
            public const int tomorrow_word_container = 2131362490;
            
            // aapt resource value: 0x7F0902BB
            public const int toolbar = 2131362491;
            
            // aapt resource value: 0x7F0902BC
            public const int toolbar_entry_field = 2131362492;
            
            // aapt resource value: 0x7F0902BD
            public const int toolbar_search = 2131362493;
            
            // aapt resource value: 0x7F0902BE
            public const int top = 2131362494;
            
            // aapt resource value: 0x7F0902BF
            public const int topPanel = 2131362495;
            
            // aapt resource value: 0x7F0902C0
            public const int total_time = 2131362496;
            
            // aapt resource value: 0x7F0902C1
            public const int touch_outside = 2131362497;
            
            // aapt resource value: 0x7F0902C2
            public const int transitionPosition = 2131362498;
            
            // aapt resource value: 0x7F0902C3
            public const int transitionToEnd = 2131362499;
            
            // aapt resource value: 0x7F0902C4
            public const int transitionToStart = 2131362500;
            
            // aapt resource value: 0x7F0902C5
            public const int transition_current_scene = 2131362501;
            
            // aapt resource value: 0x7F0902C6
            public const int transition_layout_save = 2131362502;
            
            // aapt resource value: 0x7F0902C7
            public const int transition_position = 2131362503;
            
            // aapt resource value: 0x7F0902C8
            public const int transition_scene_layoutid_cache = 2131362504;
            
            // aapt resource value: 0x7F0902C9
            public const int transition_transform = 2131362505;
            
            // aapt resource value: 0x7F0902CA
            public const int transport_row = 2131362506;
            
            // aapt resource value: 0x7F0902CB
            public const int triangle = 2131362507;
            
            // aapt resource value: 0x7F0902CC
            public const int tuesday = 2131362508;
            
            // aapt resource value: 0x7F0902CD
            public const int @unchecked = 2131362509;
            
            // aapt resource value: 0x7F0902CE
            public const int uniform = 2131362510;
            
            // aapt resource value: 0x7F0902CF
            public const int unknown = 2131362511;
            
            // aapt resource value: 0x7F0902D0
            public const int unlabeled = 2131362512;
            
            // aapt resource value: 0x7F0902D1
            public const int up = 2131362513;
            
            // aapt resource value: 0x7F0902D2
            public const int useLogo = 2131362514;
            
            // aapt resource value: 0x7F0902D4
            public const int vertical = 2131362516;
            
            // aapt resource value: 0x7F0902D5
            public const int vertical_only = 2131362517;
            
            // aapt resource value: 0x7F0902D6
            public const int videoPreview = 2131362518;
            
            // aapt resource value: 0x7F0902D7
            public const int videoView = 2131362519;
            
            // aapt resource value: 0x7F0902D8
            public const int video_surface = 2131362520;
            
            // aapt resource value: 0x7F0902D9
            public const int video_surface_container = 2131362521;
            
            // aapt resource value: 0x7F0902E3
            public const int viewpager = 2131362531;
            
            // aapt resource value: 0x7F0902DA
            public const int view_favourite_def = 2131362522;
            
            // aapt resource value: 0x7F0902DB
            public const int view_offset_helper = 2131362523;
            
            // aapt resource value: 0x7F0902DC
            public const int view_pager_list = 2131362524;
            
            // aapt resource value: 0x7F0902DD
            public const int view_pager_words = 2131362525;
            
            // aapt resource value: 0x7F0902DE
            public const int view_transition = 2131362526;
            
            // aapt resource value: 0x7F0902DF
            public const int view_tree_lifecycle_owner = 2131362527;
            
            // aapt resource value: 0x7F0902E0
            public const int view_tree_on_back_pressed_dispatcher_owner = 2131362528;
            
            // aapt resource value: 0x7F0902E1
            public const int view_tree_saved_state_registry_owner = 2131362529;
            
            // aapt resource value: 0x7F0902E2
            public const int view_tree_view_model_store_owner = 2131362530;
            
            // aapt resource value: 0x7F0902E4
            public const int visible = 2131362532;
            
            // aapt resource value: 0x7F0902E5
            public const int visible_removing_fragment_view_tag = 2131362533;
            
            // aapt resource value: 0x7F0902E6
            public const int voicePicker = 2131362534;
            
            // aapt resource value: 0x7F0902D3
            public const int vSep = 2131362515;
            
            // aapt resource value: 0x7F0902E7
            public const int w_app_logo = 2131362535;
            
            // aapt resource value: 0x7F0902E8
            public const int w_btn_refresh = 2131362536;
            
            // aapt resource value: 0x7F0902EC
            public const int w_buttons_line = 2131362540;
            
            // aapt resource value: 0x7F0902E9
            public const int w_button_fav = 2131362537;
            
            // aapt resource value: 0x7F0902EA
            public const int w_button_rand = 2131362538;
            
            // aapt resource value: 0x7F0902EB
            public const int w_button_top = 2131362539;
            
            // aapt resource value: 0x7F0902ED
            public const int w_image_refresh = 2131362541;
            
            // aapt resource value: 0x7F0902EE
            public const int w_progress = 2131362542;
            
            // aapt resource value: 0x7F0902EF
            public const int w_progress_container = 2131362543;
            
            // aapt resource value: 0x7F0902F0
            public const int w_text_class = 2131362544;
            
            // aapt resource value: 0x7F0902F1
            public const int w_text_word = 2131362545;
            
            // aapt resource value: 0x7F0902F2
            public const int w_top_views = 2131362546;
            
            // aapt resource value: 0x7F0902F3
            public const int wednesday = 2131362547;
            
            // aapt resource value: 0x7F0902F4
            public const int week = 2131362548;
            
            // aapt resource value: 0x7F0902F5
            public const int west = 2131362549;
            
            // aapt resource value: 0x7F0902F6
            public const int wide = 2131362550;
            
            // aapt resource value: 0x7F0902F7
            public const int withText = 2131362551;
            
            // aapt resource value: 0x7F0902F8
            public const int word_footer_container = 2131362552;
            
            // aapt resource value: 0x7F0902F9
            public const int word_header_container = 2131362553;
            
            // aapt resource value: 0x7F0902FA
            public const int word_info_container = 2131362554;
            
            // aapt resource value: 0x7F0902FB
            public const int word_promo_page = 2131362555;
            
            // aapt resource value: 0x7F0902FC
            public const int words = 2131362556;
            
            // aapt resource value: 0x7F0902FD
            public const int wrap = 2131362557;
            
            // aapt resource value: 0x7F0902FE
            public const int wrap_content = 2131362558;
            
            // aapt resource value: 0x7F0902FF
            public const int wrap_content_constrained = 2131362559;
            
            // aapt resource value: 0x7F090300
            public const int wrap_reverse = 2131362560;
            
            // aapt resource value: 0x7F090301
            public const int x_left = 2131362561;
            
            // aapt resource value: 0x7F090302
            public const int x_right = 2131362562;
            
            // aapt resource value: 0x7F090303
            public const int yes = 2131362563;
            
            // aapt resource value: 0x7F0A0304
            public const int btn_clear = 2131362564;
            
            // aapt resource value: 0x7F0A0305
            public const int btn_voice_search = 2131362565;
            
            // aapt resource value: 0x7F0A0306
            public const int btnAll = 2131362566;
            
            // aapt resource value: 0x7F0A0307
            public const int btnFacebook = 2131362567;
            
            // aapt resource value: 0x7F0A0308
            public const int btnLeft = 2131362568;
            
            // aapt resource value: 0x7F0A0309
            public const int btnMovie = 2131362569;
            
            // aapt resource value: 0x7F0A030A
            public const int btnOpen = 2131362570;
            
            // aapt resource value: 0x7F0A030B
            public const int btnRefresh = 2131362571;
            
            // aapt resource value: 0x7F0A030C
            public const int btnShare = 2131362572;
            
            // aapt resource value: 0x7F0A030D
            public const int btnTwitter = 2131362573;
            
            // aapt resource value: 0x7F0A030E
            public const int btnWhatsapp = 2131362574;
            
            // aapt resource value: 0x7F0A030F
            public const int button_advert = 2131362575;
            
            // aapt resource value: 0x7F0A0310
            public const int button_google_link = 2131362576;
            
            // aapt resource value: 0x7F0A0311
            public const int button_like = 2131362577;
            
            // aapt resource value: 0x7F0A0312
            public const int button_random = 2131362578;
            
            // aapt resource value: 0x7F0A0313
            public const int button_share = 2131362579;
            
            // aapt resource value: 0x7F0A0314
            public const int buttonChangeTime = 2131362580;
            
            // aapt resource value: 0x7F0A0315
            public const int buttonChangeVoice = 2131362581;
            
            // aapt resource value: 0x7F0A0316
            public const int buttonClear = 2131362582;
            
            // aapt resource value: 0x7F0A0317
            public const int buttonContact = 2131362583;
            
            // aapt resource value: 0x7F0A0318
            public const int buttonRate = 2131362584;
            
            // aapt resource value: 0x7F0A0319
            public const int buttonShare = 2131362585;
            
            // aapt resource value: 0x7F0A031A
            public const int buttonVoiceSearch = 2131362586;
            
            // aapt resource value: 0x7F0A031B
            public const int calendar_random_button = 2131362587;
            
            // aapt resource value: 0x7F0A031C
            public const int calendar_today_button = 2131362588;
            
            // aapt resource value: 0x7F0A031D
            public const int calendar_today_screen_today = 2131362589;
            
            // aapt resource value: 0x7F0A031E
            public const int calendarCalendarView = 2131362590;
            
            // aapt resource value: 0x7F0A031F
            public const int fast_scroller = 2131362591;
            
            // aapt resource value: 0x7F0A0320
            public const int favouriteDefaultContainer = 2131362592;
            
            // aapt resource value: 0x7F0A0321
            public const int fetchingIndicator = 2131362593;
            
            // aapt resource value: 0x7F0A0322
            public const int filterBySpinner = 2131362594;
            
            // aapt resource value: 0x7F0A0323
            public const int fragment_share_label = 2131362595;
            
            // aapt resource value: 0x7F0A0324
            public const int fragment_share_panel = 2131362596;
            
            // aapt resource value: 0x7F0A0325
            public const int header = 2131362597;
            
            // aapt resource value: 0x7F0A0326
            public const int homeViewPager = 2131362598;
            
            // aapt resource value: 0x7F0A0327
            public const int image_app_promo = 2131362599;
            
            // aapt resource value: 0x7F0A0328
            public const int image_listen = 2131362600;
            
            // aapt resource value: 0x7F0A0329
            public const int image_video_preview = 2131362601;
            
            // aapt resource value: 0x7F0A032A
            public const int like = 2131362602;
            
            // aapt resource value: 0x7F0A032B
            public const int loading_view = 2131362603;
            
            // aapt resource value: 0x7F0A032C
            public const int logo_app = 2131362604;
            
            // aapt resource value: 0x7F0A032D
            public const int main_view = 2131362605;
            
            // aapt resource value: 0x7F0A032E
            public const int mainToolbarBottom = 2131362606;
            
            // aapt resource value: 0x7F0A032F
            public const int muteIcon = 2131362607;
            
            // aapt resource value: 0x7F0A0330
            public const int primaryDefinition = 2131362608;
            
            // aapt resource value: 0x7F0A0331
            public const int progressBar = 2131362609;
            
            // aapt resource value: 0x7F0A0332
            public const int recyclerView = 2131362610;
            
            // aapt resource value: 0x7F0A0333
            public const int rootProgressBar = 2131362611;
            
            // aapt resource value: 0x7F0A0334
            public const int rvSearchResults = 2131362612;
            
            // aapt resource value: 0x7F0A0335
            public const int secondaryDefinition1 = 2131362613;
            
            // aapt resource value: 0x7F0A0336
            public const int secondaryDefinition2 = 2131362614;
            
            // aapt resource value: 0x7F0A0337
            public const int secondaryDefinitionsContainer = 2131362615;
            
            // aapt resource value: 0x7F0A0338
            public const int secondaryDefinitionsLayout = 2131362616;
            
            // aapt resource value: 0x7F0A0339
            public const int secondaryDefinitionsTitle = 2131362617;
            
            // aapt resource value: 0x7F0A033A
            public const int settings_advertisement = 2131362618;
            
            // aapt resource value: 0x7F0A033B
            public const int settings_app_version = 2131362619;
            
            // aapt resource value: 0x7F0A033C
            public const int settings_change_time = 2131362620;
            
            // aapt resource value: 0x7F0A033D
            public const int settings_change_voice = 2131362621;
            
            // aapt resource value: 0x7F0A033E
            public const int settings_feedback = 2131362622;
            
            // aapt resource value: 0x7F0A033F
            public const int settings_rate = 2131362623;
            
            // aapt resource value: 0x7F0A0340
            public const int settings_time_value = 2131362624;
            
            // aapt resource value: 0x7F0A0341
            public const int settings_voice_value = 2131362625;
            
            // aapt resource value: 0x7F0A0342
            public const int share_progressbar = 2131362626;
            
            // aapt resource value: 0x7F0A0343
            public const int term = 2131362627;
            
            // aapt resource value: 0x7F0A0344
            public const int text_date = 2131362628;
            
            // aapt resource value: 0x7F0A0345
            public const int text_desc = 2131362629;
            
            // aapt resource value: 0x7F0A0346
            public const int text_liked_by_count = 2131362630;
            
            // aapt resource value: 0x7F0A0347
            public const int text_word_class = 2131362631;
            
            // aapt resource value: 0x7F0A0348
            public const int textLabelTime = 2131362632;
            
            // aapt resource value: 0x7F0A0349
            public const int textLabelVersion = 2131362633;
            
            // aapt resource value: 0x7F0A034A
            public const int textLabelVoice = 2131362634;
            
            // aapt resource value: 0x7F0A034B
            public const int textSearch = 2131362635;
            
            // aapt resource value: 0x7F0A034C
            public const int todayAttribution = 2131362636;
            
            // aapt resource value: 0x7F0A034D
            public const int todayDate = 2131362637;
            
            // aapt resource value: 0x7F0A034E
            public const int todayPhotoAttribution = 2131362638;
            
            // aapt resource value: 0x7F0A034F
            public const int todayPhotoAttributionTextView = 2131362639;
            
            // aapt resource value: 0x7F0A0350
            public const int todayPhotoCard = 2131362640;
            
            // aapt resource value: 0x7F0A0351
            public const int todayPicture = 2131362641;
            
            // aapt resource value: 0x7F0A0352
            public const int toggleSecondaryDefitions = 2131362642;
            
            // aapt resource value: 0x7F0A0353
            public const int transcription = 2131362643;
            
            // aapt resource value: 0x7F0A0354
            public const int txtPartOfSpeech = 2131362644;
            
            // aapt resource value: 0x7F0A0355
            public const int txtWord = 2131362645;
            
            // aapt resource value: 0x7F0A0358
            public const int viewPager = 2131362648;
            
            // aapt resource value: 0x7F0A0359
            public const int webview_video = 2131362649;
            
            // aapt resource value: 0x7F0A035A
            public const int word_container = 2131362650;
            
            // aapt resource value: 0x7F0A035B
            public const int word_footer = 2131362651;
            
            // aapt resource value: 0x7F0A035C
            public const int word_tomorrow_container = 2131362652;
        }
    }
}
#pragma warning restore 1591
