/*
 * Names the numeric ids of the texts held in a .dict language file, as values for
 * DictionaryHelper.GetString, which looks them up in the table filled from the current file. A
 * constant reaches a text only when its value equals the number at the start of a file line. The
 * table is keyed by that parsed number, so neither the constant's name nor the order of lines in
 * the file matters. Being const, each value is compiled into the code that uses it, so renumbering
 * one also means rebuilding those callers.
 */
namespace SelriZo.Dictionary
{
    /// <summary>
    /// Summary description for DictionaryConstants.
    /// </summary>
    public class DictionaryConstants
    {
        /// <summary>
        /// Values are short because dictionary ids are parsed with Int16.Parse, so any id must stay
        /// within 32767.
        /// </summary>
        public const short APPLICATION_LANGUAGE       = 0;

        /// <summary>
        /// Database error texts sit in their own 3000 range, apart from the 1000-based interface
        /// texts.
        /// </summary>
        public const short ERROR_SQL_COMMAND          = 3001;
        /// <summary>
        /// The database error ids run without a gap from 3001 to 3004, so the next one added here
        /// would be 3005. The interface ids top out at 1427, far below, so the two bands cannot
        /// meet as they stand.
        /// </summary>
        public const short ERROR_SQL_COMMAND_GETTABLE = 3002;
        /// <summary>
        /// Changing the wording for one of these ids needs only an edit to the .dict file and a
        /// fresh LoadDictionary call. The number stays the same and only the stored words change,
        /// so no rebuild is involved.
        /// </summary>
        public const short ERROR_SQL_EXEC_TRANS_COMMAND = 3003;
        public const short ERROR_SQL_EXEC_SCALAR_TRANS_COMMAND = 3004;

        /// <summary>
        /// Interface texts start at 1000; ids must stay unique across this class because the loader
        /// adds each file id once and a repeat in the file aborts loading.
        /// </summary>
        public const short LOGGED_OUT                                       = 1000;
        /// <summary>
        /// The ids climb by one from LOGGED_OUT, yet the file may list them in any order. Each line
        /// is parsed on its own and added under its id, so the line for 1001 may come before or
        /// after the line for 1000.
        /// </summary>
        public const short USER_SUCCESSFULLY_SAVED                          = 1001;
        public const short SAVE_USER                                        = 1002;
        public const short START_TIME                                       = 1003;
        public const short END_TIME                                         = 1004;
        public const short SUBZONES_USED                                    = 1005;
        public const short VALID_DAYS                                       = 1006;
        public const short INCORRECT_TRANSMITTER_CODE                       = 1007;
        public const short TRANSMITTER_CODE                                 = 1008;
        public const short BUTTON                                           = 1009;
        public const short GROUP                                            = 1010;
        public const short RELAY                                            = 1011;
        /// <summary>
        /// A file line holding 1012 and a tab but no text still splits into two parts and stores an
        /// empty string, so GetString(CLOSE) returns "" rather than a placeholder. Only an id
        /// absent from the file gives the placeholder.
        /// </summary>
        public const short CLOSE                                            = 1012;
        /// <summary>
        /// A line with this id and no tab, such as 1013 on its own, splits into one part and is
        /// skipped. NONE then falls back to the placeholder just as if the line were missing.
        /// </summary>
        public const short NONE                                             = 1013;
        /// <summary>
        /// The id part of a line is trimmed and then read with Int16.Parse, so "1014", " 1014 " and
        /// "01014" in the file all reach SESSION_END.
        /// </summary>
        public const short SESSION_END                                      = 1014;
        public const short NO                                               = 1015;
        public const short ON_LINE                                          = 1016;
        public const short ACCESS                                           = 1017;
        public const short CURRENT_USER                                     = 1018;
        public const short CURRENT_CONTROLLER                               = 1019;
        public const short CURRENT_SITE                                     = 1020;
        public const short HOME                                             = 1021;
        public const short HELP                                             = 1022;
        public const short SITE                                             = 1023;
        public const short DETAILS                                          = 1024;
        public const short CONTROLLERS                                      = 1025;
        public const short USERS                                            = 1026;
        public const short EVENTS                                           = 1027;
        public const short BATCH_UTILS                                      = 1028;
        /// <summary>
        /// CONTROLLER at 1029 and CONTROLLERS at 1025 differ by one letter and by four in value.
        /// Passing the wrong one still compiles, since both are shorts, and simply shows the other
        /// text.
        /// </summary>
        public const short CONTROLLER                                       = 1029;
        public const short CONFIGURATION                                    = 1030;
        public const short TIME_SCHEDULES                                   = 1031;
        /// <summary>
        /// Each text is trimmed on load, so a translation that starts or ends with spaces loses
        /// them. Any spacing next to a text like this one has to be added where the text is used.
        /// </summary>
        public const short CONNECT                                          = 1032;
        public const short USER                                             = 1033;
        public const short ABOUT                                            = 1034;
        public const short SAVE                                             = 1035;
        public const short CONNECTION_DATA                                  = 1036;
        /// <summary>
        /// PORT at 1037, TCP_PORT at 1040 and PLEASE_SELECT_COM_PORT at 1070 are three separate
        /// lines in the file, because the lookup does no matching on the words in a name.
        /// </summary>
        public const short PORT                                             = 1037;
        public const short BAUD_RATE                                        = 1038;
        public const short IP_ADDRESS                                       = 1039;
        public const short TCP_PORT                                         = 1040;
        public const short PHONE_NUMBER                                     = 1041;
        public const short MODEM_NAME                                       = 1042;
        public const short CONNECTION                                       = 1043;
        public const short CONTROLLER_TYPE                                  = 1044;
        public const short TYPE                                             = 1045;
        public const short MASTER_ADDRESS                                   = 1046;
        public const short MASTER_PASSWORD                                  = 1047;
        public const short MAIN_DATA                                        = 1048;
        /// <summary>
        /// A text cannot span lines, because the file is cut on line feeds before tabs are looked
        /// at. A continuation line becomes an entry of its own and, when it holds no tab, is
        /// skipped, while the first line keeps only its own part.
        /// </summary>
        public const short NAME                                             = 1049;
        public const short PASSWORD                                         = 1050;
        public const short PASSCODE                                         = 1051;
        public const short DESCRIPTION                                      = 1052;
        public const short LOCATION                                         = 1053;
        public const short ADDRESS                                          = 1054;
        public const short ANTI_PASSBACK                                    = 1055;
        public const short BUZZER                                           = 1056;
        public const short OPERATING_DATA                                   = 1057;
        public const short RELAY_1                                          = 1058;
        public const short OPTIONS                                          = 1059;
        public const short CHECK_INPUT_DATA                                 = 1060;
        /// <summary>
        /// An id added here without a line in a given .dict file shows as its placeholder in that
        /// language only. Each new constant therefore needs a line in every dictionary file in the
        /// DICTIONARIES folder.
        /// </summary>
        public const short PLEASE_TYPE_CONTROLLER_NAME                      = 1061;
        public const short PLEASE_TYPE_CONTROLLER_PASSWORD                  = 1062;
        /// <summary>
        /// The file holds only numbers, so renaming a constant leaves every dictionary working.
        /// Changing its value, here 1063, makes it read whatever line carries the new number, or
        /// show a placeholder if there is none.
        /// </summary>
        public const short PASSWORD_LENGTH_MUST_BE_10_CHARACTERS            = 1063;
        public const short PLEASE_TYPE_CONTROLLER_PASSCODE                  = 1064;
        public const short PASSCODE_LENGTH_MUST_BE_5_CHARACTERS             = 1065;
        public const short PLEASE_TYPE_CONTROLLER_LOCATION                  = 1066;
        public const short PLEASE_SELECT_MASTER_CONTROLLER                  = 1067;
        public const short MASTER_PASSWORD_LENGTH_MUST_BE_10_CHARACTERS     = 1068;
        public const short PLEASE_TYPE_MODEM_NUMBER                         = 1069;
        public const short PLEASE_SELECT_COM_PORT                           = 1070;
        public const short PLEASE_TYPE_A_VALID_IP_ADDRESS                   = 1071;
        public const short PLEASE_TYPE_A_VALID_TCP_PORT_NUMBER              = 1072;
        public const short A_CONTROLLER_WITH_SAME_DATA_ALREADY_EXISTS       = 1073;
        public const short CONTROLLER_CONFIG_SUCCESSFULLY_SAVED             = 1074;
        public const short SAVE_CONTROLLER_CONFIG                           = 1075;
        public const short ERROR_SAVING_CONTROLLER_CONFIG                   = 1076;
        public const short LOGIN_TO_DEVICE                                  = 1077;
        public const short LOGOUT                                           = 1078;
        public const short UTILITIES                                        = 1079;
        public const short SET_RALREFEN_TIME                                    = 1080;
        public const short READ_RALREFEN_DEVICES                                = 1081;
        public const short READ_RALREFEN_VERSION                                = 1082;
        public const short TEST_RALREFEN_LCD                                    = 1083;
        public const short START_REAL_TIME_EVENTS                           = 1084;
        public const short DEVICE_TO_PC_ACTIONS                             = 1085;
        public const short UPLOAD_CONFIGURATION                             = 1086;
        public const short UPLOAD_USERS                                     = 1087;
        public const short UPLOAD_RALREFEN_EVENTS                               = 1088;
        public const short PC_TO_DEVICE_ACTIONS                             = 1089;
        public const short DOWNLOAD_CONFIGURATION                           = 1090;
        public const short DOWNLOAD_USERS                                   = 1091;
        public const short CURRENT_ACTION                                   = 1092;
        public const short STATUS                                           = 1093;
        public const short ABORT                                            = 1094;
        public const short CONTROLLER_SCHEDULE_SUCCESSFULLY_SAVED           = 1095;
        public const short SAVE_CONTROLLER_SCHEDULE                         = 1096;
        public const short ERROR_SAVING_CONTROLLER_SCHEDULE                 = 1097;
        /// <summary>
        /// DELETE at 1098 is a one-word id separate from DELETE_CONTROLLER at 1102, DELETE_USERS at
        /// 1235, DELETE_SITE at 1372 and DELETE_ALL at 1380; each is looked up on its own.
        /// </summary>
        public const short DELETE                                           = 1098;
        public const short NEW                                              = 1099;
        public const short REFRESH_LIST                                     = 1100;
        public const short SET_CURRENT                                      = 1101;
        public const short DELETE_CONTROLLER                                = 1102;
        /// <summary>
        /// NO_CONTROLLER_SELECTED at 1103 and NO_SITE_SELECTED at 1374 are separate lines in the
        /// file, so a change to the wording of one does not reach the other.
        /// </summary>
        public const short NO_CONTROLLER_SELECTED                           = 1103;
        public const short THE_CONTROLLER_BEING_DELETED_IS_CURRENTLY_CONNECTED = 1104;
        public const short CONNECTED_CONTROLLER                             = 1105;
        public const short CONTROLLER_SUCCESSFULLY_DELETED                  = 1106;
        public const short EDIT                                             = 1107;
        public const short LOGGED_IN                                        = 1108;
        public const short GRANTLEVEL                                       = 1109;
        /// <summary>
        /// LANGID is an ordinary text id at 1110. It is not the same value as APPLICATION_LANGUAGE,
        /// which stands alone at 0, outside both bands.
        /// </summary>
        public const short LANGID                                           = 1110;
        public const short ODP                                              = 1111;
        public const short SAMPLENUM                                        = 1112;
        public const short SAMPLELABEL                                      = 1113;
        public const short SESSIONID                                        = 1114;
        public const short FAMILYID                                         = 1115;
        public const short MINIMUMSESSIONCOUNT                              = 1116;
        public const short ODPCODE                                          = 1117;
        public const short MEASURETYPE                                      = 1118;
        /// <summary>
        /// 1119 is unused here, so a file line with that id loads but no constant reads it.
        /// </summary>
        public const short EXCLUDEDITEMCODE                                 = 1120;
        public const short ITEMSLIST                                        = 1121;
        public const short SCHEMALIST                                       = 1122;
        public const short STARTDATE                                        = 1123;
        public const short ENDDATE                                          = 1124;
        public const short INCLUDENULLDATES                                 = 1125;
        public const short HOST                                             = 1126;
        public const short OK                                               = 1127;
        public const short CANCEL                                           = 1128;
        public const short LOGIN_TYPE                                       = 1129;
        public const short LOGIN_SITE                                       = 1130;
        public const short INCORRECT_PASSWORD                               = 1131;
        public const short SITE_LOGIN                                       = 1132;
        public const short CONFIGURATOR                                     = 1133;
        /// <summary>
        /// USER_1 to USER_3 take 1134 to 1136, while USER_1_PASSWORD to USER_3_PASSWORD take 1155
        /// to 1157. The digit in a name says nothing about its value, so each id must be read from
        /// this class.
        /// </summary>
        public const short USER_1                                           = 1134;
        public const short USER_2                                           = 1135;
        public const short USER_3                                           = 1136;
        public const short ADD_NEW_CONTROLLER                               = 1137;
        /// <summary>
        /// Differs from CHECK_INPUT_DATA only by an underscore, yet holds its own id, 1138 against
        /// 1060, so the two read separate file lines and may carry different texts.
        /// </summary>
        public const short CHECKINPUT_DATA                                  = 1138;
        public const short PLEASE_TYPE_SITE_NAME                            = 1139;
        public const short PLEASE_TYPE_CONFIGURATOR_PASSWORD                = 1140;
        public const short TYPED_PASSWORDS_ARE_DIFFERENT                    = 1141;
        public const short EXISTENT_SITE_NAME                               = 1142;
        public const short CONFIGURATOR_PASSWORD                            = 1143;
        public const short CREATE_NEW_SITE                                  = 1144;
        public const short EXPORT_TO_CSV                                    = 1145;
        public const short REPORT                                           = 1146;
        public const short TO                                               = 1147;
        public const short DATE_RANGE                                       = 1148;
        public const short FROM                                             = 1149;
        public const short DELETE_ALL_EVENTS                                = 1150;
        public const short OPEN                                             = 1151;
        public const short DELETE_EVENTS                                    = 1152;
        public const short EVENTS_DELETED                                   = 1153;
        public const short UPDATE                                           = 1154;
        public const short USER_1_PASSWORD                                  = 1155;
        public const short USER_2_PASSWORD                                  = 1156;
        public const short USER_3_PASSWORD                                  = 1157;
        public const short SAVED_COPIES                                     = 1158;
        public const short SAVE_A_COPY                                      = 1159;
        public const short RESTORE_SAVED_COPY                               = 1160;
        public const short FILE_NAME                                        = 1161;
        public const short SIZE                                             = 1162;
        public const short LAST_SAVE_DATE                                   = 1163;
        public const short RESTORE_DATABASE                                 = 1164;
        public const short DATABASE_SUCCESSFULLY_RESTORED                   = 1165;
        public const short DATA_UPDATED_SUCCESSFULLY                        = 1166;
        public const short DATA_UPDATE_FAILED                               = 1167;
        public const short MASTER                                           = 1168;
        public const short SLAVE                                            = 1169;
        public const short SERIAL                                           = 1170;
        /// <summary>
        /// USB at 1171 and USBMODE at 1301 are unrelated values despite the shared start of their
        /// names.
        /// </summary>
        public const short USB                                              = 1171;
        public const short MODEM                                            = 1172;
        public const short ENABLED                                          = 1173;
        public const short DISABLED                                         = 1174;
        /// <summary>
        /// RELAY_2 to RELAY_4 run 1175 to 1177, while RELAY_1 sits back at 1058, so a relay id
        /// cannot be worked out as RELAY_1 plus an offset. Adding one to RELAY_1 gives 1059, which
        /// is OPTIONS.
        /// </summary>
        public const short RELAY_2                                          = 1175;
        public const short RELAY_3                                          = 1176;
        public const short RELAY_4                                          = 1177;
        public const short RF_MASTER                                        = 1178;
        public const short RF_USER                                          = 1179;
        /// <summary>
        /// USER_ at 1180 and USER at 1033 are two distinct ids that differ only by a trailing
        /// underscore, and each needs its own file line.
        /// </summary>
        public const short USER_                                            = 1180;
        public const short PULSE                                            = 1181;
        public const short STEP                                             = 1182;
        public const short TIMED                                            = 1183;
        public const short RF                                               = 1184;
        public const short WIEGAND_1                                        = 1185;
        public const short WIEGAND_2                                        = 1186;
        public const short ALL_EVENTS                                       = 1187;
        public const short ACCESS_CONTROL                                   = 1188;
        public const short TODAY                                            = 1189;
        public const short LAST_WEEK                                        = 1190;
        public const short LAST_MONTH                                       = 1191;
        public const short LAST_YEAR                                        = 1192;
        public const short RALREFEN_SITE_MANAGER                                = 1193;
        /// <summary>
        /// DictionaryHelper's missing-dictionary message box is built from fixed text rather than
        /// from any id in this class, so it reads the same whatever language is selected.
        /// </summary>
        public const short HELP_FILE_MISSING                                = 1194;
        public const short COMMUNICATION_TYPE                               = 1195;
        /// <summary>
        /// 1196 and 1197 are unused here.
        /// </summary>
        public const short TRANSMITTER_1                                    = 1198;
        public const short TRANSMITTER_2                                    = 1199;
        public const short TRANSMITTER_3                                    = 1200;
        /// <summary>
        /// WIEGAND_3 is 1201, fifteen past WIEGAND_2 at 1186, with TRANSMITTER_1 to TRANSMITTER_3
        /// at 1198 to 1200 in between. As with the relays, the numbered names cannot be stepped
        /// through by adding one.
        /// </summary>
        public const short WIEGAND_3                                        = 1201;
        /// <summary>
        /// PHONE at 1202 is unrelated to PHONE_NUMBER at 1041. The lookup matches by number alone,
        /// so similar names never share a text.
        /// </summary>
        public const short PHONE                                            = 1202; 
        public const short MOBILE                                           = 1203;
        public const short EVENT_TIME                                       = 1204;
        public const short RALREFEN_GROUP                                       = 1205;
        public const short SOURCE                                           = 1206;
        public const short CONTROLLER_NAME                                  = 1207;
        public const short ADD                                              = 1208;
        public const short SELECT_USER_PICTURE                              = 1209;
        public const short USER_SUCCESSFULLY_UPDATED                        = 1210;
		/// <summary>
		/// The tab indentation from here on affects layout only; the values continue the run from
		/// 1210 at 1211 and 1212.
		/// </summary>
		public const short ERROR_SAVING_USER								= 1211;
		public const short PLEASE_TYPE_USER_FIRST_NAME                      = 1212;
        public const short PLEASE_TYPE_USER_LAST_NAME                       = 1213;
        public const short INCOMPLETE_TRANSMITTER_CODE                      = 1214;
        public const short IDENTICAL_TRANSMITTER_CODES                      = 1215;
        public const short INCORRECT_WIEGAND_CODE                           = 1216;
        public const short IDENTICAL_WIEGAND_CODES                          = 1217;
        public const short GENERAL_DATA                                     = 1218;
        public const short TECHNICAL_DATA                                   = 1219;
        public const short GROUPS                                           = 1220;
        public const short TIME_SCHEDULE                                    = 1221;
        public const short PERSONAL_DATA                                    = 1222;
        public const short NOTES                                            = 1223;
        public const short FIRST_NAME                                       = 1224;
        public const short LAST_NAME                                        = 1225;
        public const short SELECT_PICTURE                                   = 1226;
        public const short DEVICES                                          = 1227;
        public const short WIEGAND_CARDS                                    = 1228;
        public const short HEX_CODE                                         = 1229;
        public const short CODE                                             = 1230;
        public const short TRANSMITTER_CODES                                = 1231;
        public const short BUTTONS                                          = 1232;
        public const short USER_SUCCESSFULLY_ADDED                          = 1233;
        public const short ERROR_ADDING_USER                                = 1234;
        public const short DELETE_USERS                                     = 1235;
        public const short ADD_TRANSMITTERS_BATCH                           = 1236;
        public const short END_CODE                                         = 1237;
        public const short START_CODE                                       = 1238;
        public const short DEC_CODE                                         = 1239;
        public const short COMMON_DATA                                      = 1240;
        public const short ADD_WIEGANDS_BATCH                               = 1241;
        public const short ADD_TRANSMITTERS                                 = 1242;
        public const short ADD_WIEGANDS                                     = 1243;
        public const short CURRENT_ACTIVITY_PROGRESS                        = 1244;
        public const short PLEASE_TYPE_TRANSMITTER_START_CODE_PREFIX        = 1245;
        public const short PLEASE_TYPE_TRANSMITTER_START_CODE_SUFFIX        = 1246;
        public const short PLEASE_TYPE_TRANSMITTER_END_CODE_PREFIX          = 1247;
        public const short PLEASE_TYPE_TRANSMITTER_END_CODE_SUFFIX          = 1248;
        public const short END_CODE_PREFIX_MUST_BE_GREATER_THAN_START_CODE_PREFIX       = 1249;
        public const short PLEASE_TYPE_WIEGAND_START_CODE                   = 1250;
        public const short PLEASE_TYPE_WIEGAND_END_CODE                     = 1251;
        public const short END_CODE_MUST_BE_GREATER_THAN_START_CODE         = 1252;
        /// <summary>
        /// GetString returns the text exactly as stored after trimming and applies no formatting,
        /// so any value this text needs must be merged in by the caller after the lookup. When the
        /// line is missing, the screen shows #string[1253]#, and that number leads back to this
        /// constant.
        /// </summary>
        public const short MAXIMUM_BATCH_SIZE_IS_N_WIEGAND_CARDS            = 1253;
        public const short OPERATION_COMPLETED                              = 1254;
        public const short ADD_WIEGAND_CARDS                                = 1255;
        public const short GENERAL_EXCEPTION                                = 1256;
        public const short MAXIMUM_BATCH_SIZE_IS_N_TRANSMITTERS             = 1257;
        public const short PROCESS_ABORTED_BY_USER                          = 1258;
        public const short PROCESS_COMPLETED                                = 1259;
        public const short GENERIC_USER                                     = 1260;
        public const short UNDEFINED                                        = 1261;
        public const short BATCH_INSERTED                                   = 1262;
        public const short RE_TYPE_CONFIGURATOR_PASSWORD                    = 1263;
        public const short CHANGE_LANGUAGE                                  = 1264;
        public const short QUIT_APPLICATION_Q                               = 1265;
        /// <summary>
        /// Texts for choosing a language are themselves read from the current dictionary. After a
        /// successful LoadDictionary(name) switches files, these ids return the new file's words on
        /// the next lookup.
        /// </summary>
        public const short SELECT_LANGUAGE                                  = 1266;
        public const short USERNAME                                         = 1267;
        public const short SOURCE_ADDRESS                                   = 1268;
        public const short SHOW_USER                                        = 1269;
        public const short REALTIME_EVENTS_ON                               = 1270;
        public const short REALTIME_EVENTS_OFF                              = 1271;
        public const short STOP_REAL_TIME_EVENTS                            = 1272;
        public const short YES                                              = 1273;
        /// <summary>
        /// The WIEGANDS_N_ trio at 1274 to 1276 is matched by the TRANSMITTERS_N_ trio at 1277 to
        /// 1279, each id three past its partner (for example 1274 and 1277).
        /// TRANSMITTERS_PLUS_WIEGANDS_N_SUCCESSFULLY_ADDED sits far off at 1412.
        /// </summary>
        public const short WIEGANDS_N_ALREADY_EXISTENT                      = 1274;
        public const short WIEGANDS_N_GOING_TO_BE_ADDED                     = 1275;
        public const short WIEGANDS_N_SUCCESSFULLY_ADDED                    = 1276;
        public const short TRANSMITTERS_N_ALREADY_EXISTENT                  = 1277;
        public const short TRANSMITTERS_N_GOING_TO_BE_ADDED                 = 1278;
        public const short TRANSMITTERS_N_SUCCESSFULLY_ADDED                = 1279;
        public const short CURRENT_CONTROLLER_IS_CONNECTED                  = 1280;
        public const short RUNNING_ACTIVITIES                               = 1281;
        public const short CONFIRM_USERS_DELETE                             = 1282;
        public const short ACTIVITY_TRACE                                   = 1283;
        public const short CLEAR_TRACE                                      = 1284;
        public const short DELETE_SELECTED_CONTROLLER_Q                     = 1285;
        /// <summary>
        /// The six CSV_ ids from 1286 to 1291 are plain texts like the rest. Any syntax a dialog
        /// needs, such as in the filter text, must be written into the file line itself, since
        /// loading changes nothing but outer whitespace and the text may hold no tab.
        /// </summary>
        public const short CSV_EXPORT_DIALOG_TITLE                          = 1286;
        public const short CSV_EXPORT_DIALOG_FILTER                         = 1287;
        public const short CSV_EXPORTCOMPLETED_MESSAGE                      = 1288;
        public const short CSV_EXPORTCOMPLETED_TITLE                        = 1289;
        public const short CSV_EXPORTERROR_MESSAGE                          = 1290;
        public const short CSV_EXPORTERROR_TITLE                            = 1291;
        public const short DELETE_ALL_EVENTS_FOR_CURRENT_SITE_Q             = 1292;
        public const short ALL_SITE_EVENTS_WILL_BE_LOST                     = 1293;
        public const short APB_DISABLED                                     = 1294;
        public const short APB_WIEGAND1_IN_WIEGAND2_OUT                     = 1295;
        public const short APB_WIEGAND2_IN_WIEGAND1_OUT                     = 1296;
        /// <summary>
        /// USBMODE_DISABLED to USBMODE_NET take 1297 to 1300, and the USBMODE label follows at
        /// 1301, so the label's id is one past the last option rather than before them.
        /// </summary>
        public const short USBMODE_DISABLED                                 = 1297;
        public const short USBMODE_LOG                                      = 1298;
        public const short USBMODE_MODEM                                    = 1299;
        public const short USBMODE_NET                                      = 1300;
        public const short USBMODE                                          = 1301;        
        public const short EVENTS_FROM_DATE                                 = 1302;
        public const short REALTIME_EVENTS_REFRESH_RATE                     = 1303;
        public const short REFRESH_RATE_S                                   = 1304;
        public const short EVENT_TYPE                                       = 1305;
        public const short SOURCE_TYPE                                      = 1306;
        public const short USER_LONG_NAME                                   = 1307;
        public const short DEVICE_CODE                                      = 1308;
        public const short DEVICE_NAME                                      = 1309;
        /// <summary>
        /// The EE_ ids are texts for event kinds shown in event lists.
        /// </summary>
        public const short EE_FENRETOR_TRANSMISSION                            = 1310;
        /// <summary>
        /// The event-kind ids run unbroken from 1310 to 1326, seventeen in all, and 1327 is already
        /// MOST_RECENT_EVENT. A new event kind cannot be slotted in here and needs an id from a
        /// free part of the 1000 band.
        /// </summary>
        public const short EE_WIEGAND_TRANSMISSION                          = 1311;
        public const short EE_SET_FACTORY_DEFAULTS                          = 1312;
        public const short EE_CONFIGURATION_CHANGED                         = 1313;
        public const short EE_TX_FS_CHANGED                                 = 1314;
        public const short EE_ZAP                                           = 1315;
        public const short EE_READ_CONFIG                                   = 1316;
        public const short EE_WRITE_CONFIG                                  = 1317;
        public const short EE_READ_TX_FS                                    = 1318;
        public const short EE_WRITE_TX_FS                                   = 1319;
        public const short EE_OWNER_CHANGED                                 = 1320;
        public const short EE_PUSH_BUTTON                                   = 1321;
        public const short EE_READ_LOG                                      = 1322;
        public const short EE_SET_TIME                                      = 1323;

        public const short EE_NUMBER_OF                                     = 1324;
        public const short EE_APP_LOGIN                                     = 1325;
        public const short EE_APP_LOGOUT                                    = 1326;

        /// <summary>
        /// MOST_RECENT_EVENT takes the first id after the event kinds, so the run continues without
        /// a gap through 1328 to the command states starting at 1329.
        /// </summary>
        public const short MOST_RECENT_EVENT                                = 1327;
        /// <summary>
        /// REAL_TIME_EVENTS at 1328, START_REAL_TIME_EVENTS at 1084, STOP_REAL_TIME_EVENTS at 1272,
        /// and REALTIME_EVENTS_ON and REALTIME_EVENTS_OFF at 1270 and 1271 are five separate lines
        /// in the file. Writing REALTIME with or without an underscore picks a different constant.
        /// </summary>
        public const short REAL_TIME_EVENTS                                 = 1328;


        /// <summary>
        /// DEV_C_S_ ids are command states, DEV_C_O_ ids command outcomes and the other DEV_C_ ids
        /// command names.
        /// </summary>
        public const short DEV_C_S_ENQUEUED                                 = 1329;
        /// <summary>
        /// The five command states take 1329 to 1333 and the four outcomes take 1334 to 1337, back
        /// to back. A further state cannot join this run and needs an id from a free range.
        /// </summary>
        public const short DEV_C_S_STARTED                                  = 1330;
        public const short DEV_C_S_PROCESSING                               = 1331;
        public const short DEV_C_S_COMPLETED                                = 1332;
        public const short DEV_C_S_ERROR                                    = 1333;

        public const short DEV_C_O_SUCCESSFUL                               = 1334;
        public const short DEV_C_O_UNSUCCESSFUL                             = 1335;
        public const short DEV_C_O_ABORT_REQUEST                            = 1336;
        public const short DEV_C_O_NO_ANSWER                                = 1337;

        /// <summary>
        /// DEV_C_CONNECT at 1338 and CONNECT at 1032 are separate ids. So are DEV_C_LOGIN and
        /// DEV_C_LOGOUT at 1340 and 1341, against LOGIN_TO_DEVICE and LOGOUT at 1077 and 1078.
        /// </summary>
        public const short DEV_C_CONNECT                                    = 1338;
        public const short DEV_C_DISCONNECT                                 = 1339;
        public const short DEV_C_LOGIN                                      = 1340;
        public const short DEV_C_LOGOUT                                     = 1341;

        public const short DEV_C_READ_LCD                                   = 1342;
        public const short DEV_C_WRITE_LCD                                  = 1343;

        public const short DEV_C_VERSION                                    = 1344;
        public const short DEV_C_DATETIME                                   = 1345;

        //read events, config, vals, user data -------
        public const short DEV_C_READ_ALL_EVENTS                            = 1346;
        public const short DEV_C_READ_NEW_EVENTS                            = 1347;
        public const short DEV_C_READ_CONFIG                                = 1348;
        public const short DEV_C_READ_TX_DEVICES                            = 1349;
        public const short DEV_C_WRITE_TX_DEVICES                           = 1350;
        
        /// <summary>
        /// DEV_C_READ_STATUS to DEV_C_READ_LAST_LOG take 1351 to 1357 in one run. The blank lines
        /// in this part of the class only group names and leave the numbers unbroken.
        /// </summary>
        public const short DEV_C_READ_STATUS                                = 1351;
        public const short DEV_C_READ_ERROR                                 = 1352;
        public const short DEV_C_READ_NR_TX                                 = 1353;
        public const short DEV_C_READ_NR_TX_FREE                            = 1354;
        public const short DEV_C_READ_MEM1_SIZE                             = 1355;
        public const short DEV_C_READ_NR_LOG                                = 1356;
        public const short DEV_C_READ_LAST_LOG                              = 1357;

        public const short DEV_C_READ_RESULT                                = 1358;

        /// <summary>
        /// 1359 ends the unbroken command-name run that began at 1338. The value order then resumes
        /// at 1360 with OUTCOME, while the two master commands jump ahead.
        /// </summary>
        public const short DEV_C_WRITE_CONFIG                               = 1359;
        /// <summary>
        /// These two sit at 1389 and 1390, after 1388 further down, so scanning for the highest id
        /// must read the whole class.
        /// </summary>
        public const short DEV_C_MASTER_LOGIN                               = 1389;
        /// <summary>
        /// DEV_C_MASTER_LOGIN and DEV_C_MASTER_LOGOUT pair with DEV_C_LOGIN and DEV_C_LOGOUT by
        /// name only. Their values sit 49 above 1340 and 1341, so no offset links them.
        /// </summary>
        public const short DEV_C_MASTER_LOGOUT                              = 1390;


        /// <summary>
        /// OUTCOME, DURATION and PARAMETERS at 1360 to 1362, then DATE_TIME and COMMAND at 1363 and
        /// 1364, continue the run from 1359 without a gap.
        /// </summary>
        public const short OUTCOME                                          = 1360;
        public const short DURATION                                         = 1361;
        public const short PARAMETERS                                       = 1362;

        public const short DATE_TIME                                        = 1363;
        public const short COMMAND                                          = 1364;

        /// <summary>
        /// From MERGE_TO_DB at 1365 to APPLICATION_STILL_INITIALIZING at 1388, the ids rise by one
        /// per line. The mix of tabs and spaces used to align them affects layout only.
        /// </summary>
        public const short MERGE_TO_DB										= 1365;
        public const short MERGE_RALREFEN_USERS_TO_DB							= 1366;
        public const short MERGE_RALREFEN_EVENTS_TO_DB							= 1367;
        public const short PROCESS											= 1368;
		public const short DEVICE_USER_TYPE									= 1369;
		public const short TRANSMITTER_BUTTON								= 1370;
		public const short RALREFEN_BUTTON										= 1371;
		public const short DELETE_SITE										= 1372;
		public const short DELETE_CURRENT_SITE_Q							= 1373;
		public const short NO_SITE_SELECTED									= 1374;
		public const short SELECTED_SITE_IS_IN_USE							= 1375;
		public const short COMPACT_SELECTED_SITE_Q							= 1376;
		public const short COMPACT_SITE										= 1377;
		public const short COMPACT											= 1378;
		public const short DELETE_ALL_USERS_Q								= 1379;
		public const short DELETE_ALL										= 1380;
		public const short SYSTEM_MODEMS									= 1381;
		public const short MODEM_INIT_STRING								= 1382;
		public const short MODEM_DIAL_STRING								= 1383;
		public const short MODEM_UNDEFINED_STRING							= 1384;
		public const short MODEM_COMMAND_TYPE								= 1385;
		public const short MODEM_SEND_STRING								= 1386;
		public const short MODEM_EXPECTED_ANSWER							= 1387;
		/// <summary>
		/// 1388 ends this run; with 1389 and 1390 taken by the master commands, the next run starts
		/// at 1400.
		/// </summary>
		public const short APPLICATION_STILL_INITIALIZING					= 1388;
		/// <summary>
		/// Ids 1391 to 1399 are unused here.
		/// </summary>
		public const short MASTER_CONTROLLER									= 1400;
		public const short APPLICATION_ALREADY_RUNNING						= 1401;
		public const short CONNECTION_TIME									= 1402;
		public const short AUTO_DISCONNECT_IN								= 1403;
		/// <summary>
		/// DEV_C_E_LINKLOST to DEV_C_E_OK take 1404 to 1406, well away from the DEV_C_S_ and
		/// DEV_C_O_ ids at 1329 to 1337, so the prefix of a name does not tell which band its value
		/// sits in.
		/// </summary>
		public const short DEV_C_E_LINKLOST									= 1404;
		public const short DEV_C_E_TIMEOUT									= 1405;
		public const short DEV_C_E_OK										= 1406;
        /// <summary>
        /// 1407 and 1408 follow DEV_C_E_OK at 1406 without a gap. However long a name grows, the
        /// line format built by AddLocalizedRecord holds only the number and the text, never the
        /// name.
        /// </summary>
        public const short USERS_NUMBER_TO_DOWNLOAD_EXCEED_MAX_DEVICE_CAPACITY = 1407;
        public const short NO_DOWNLOADABLE_DEVICES_FOR_USERS_OF_GROUP_M = 1408;
        public const short MODEM_INIT                                       = 1409;
        public const short WIEGAND_CODES_FORMAT                             = 1410;

        public const short ADD_NEW_USER                                     = 1411;
        public const short TRANSMITTERS_PLUS_WIEGANDS_N_SUCCESSFULLY_ADDED  = 1412;
        public const short ADD_TRANSMITTERS_PLUS_WIEGANDS                   = 1413;
        public const short INCLUDE_WIEGANDS                                 = 1414;
        
		public const short	SITES_BACKUP_FOLDER								= 1415;
		/// <summary>
		/// This is the id of a text, 1416. It is separate from DictionaryHelper's private
		/// DICTIONARIES_FOLDER string, which names the folder under the startup path where .dict
		/// files are listed and read. Changing the text stored under 1416 does not move that
		/// folder.
		/// </summary>
		public const short  DICTIONARIES_FOLDER                             = 1416;

        public const short OPERATION                                        = 1417;
        public const short TIME                                             = 1418;
        public const short READER                                           = 1419;
        public const short TRANSMITTER_CODES_FORMAT                         = 1420;
        public const short CONFIRM                                          = 1421;
        public const short WARNING                                          = 1422;
        public const short TCP_IP                                           = 1423;
        /// <summary>
        /// DECIMAL and HEXADECIMAL at 1424 and 1425 are separate from DEC_CODE at 1239 and HEX_CODE
        /// at 1229, each reading its own line.
        /// </summary>
        public const short DECIMAL                                          = 1424;
        public const short HEXADECIMAL                                      = 1425;
        public const short NOTATION                                         = 1426;
        /// <summary>
        /// WIEGAND_40_BITS holds the highest interface id, 1427, so the next free number after it
        /// is 1428.
        /// </summary>
        public const short WIEGAND_40_BITS                                  = 1427;

        
    }
}
