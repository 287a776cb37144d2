/*
 * Holds the game's tuning values and lookup tables as static members that other code reads: round
 * timing and sprite speeds, the track lines that grade a hit, lane X positions, skin-slot keys, a
 * resource path and pool tag, a match-search flag and the country-name table. Most members are
 * compile-time constants. SPRITE_POS, FACE_POS, ListCountries and isFinding are static fields
 * whose contents can change while the game runs. InitConstant rewrites the lane positions from
 * CanvasResize.Width, so it has to run once the canvas width is known. Anything that reads lanes
 * before that gets the preset values.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Game constants. Positions of the FaceDance track are local units of the track's canvas, whose
/// world scale is 0.01, so the sprite speeds (world units per second) cross it in a few seconds.
/// </summary>
public static class Constant
{
    /// <summary>
    /// Bounds on a name's length; whether each bound is inclusive depends on the comparison made by
    /// the code that reads them.
    /// </summary>
    public const int MIN_NAME = 3;
    public const int MAX_NAME = 20;

    // FaceDance round timing, in seconds. The frenzy has to end inside GAME_TIME.
    public const float GAME_TIME = 60f;
    /// <summary>
    /// The frenzy runs from 40 s to 40 + 10 = 50 s, ending 10 s before GAME_TIME's 60; when
    /// changing any of the three, keep TIME_START_CRAZY + CRAZY_DURATION at or below GAME_TIME.
    /// </summary>
    public const float TIME_START_CRAZY = 40f;
    public const float CRAZY_DURATION = 10f;

    // Rising speed of the face sprites, in world units per second.
    public const float START_SPEED = 3.5f;
    /// <summary>
    /// END_SPEED is twice START_SPEED. At the canvas's 0.01 world scale, the 1550 local units from
    /// DOWN_LINE to TOP_LINE are 15.5 world units, crossed in about 4.4 s at 3.5 and in about 2.2 s
    /// at 7.
    /// </summary>
    public const float END_SPEED = 7f;

    public const int POOL_OBJECT = 20;
    public const float FACE_SPRITE_SCALE = 1f;

    // The track, bottom to top: sprites start at DOWN_LINE, can be hit from ACTIVE_LINE and fade
    // out above TOP_LINE. The bands between the lines score Cool, Great, Excellent and Perfect.
    public const float DOWN_LINE = -1000f;
    /// <summary>
    /// The lines must rise in this order, since each band lies between two neighbours. Cool spans
    /// 250–300, Great 300–350 and Excellent 350–400, 50 units each, while Perfect spans 400–500,
    /// twice as tall. A face at y 320 lies in the Great band and one at 420 in Perfect; below 250 a
    /// sprite cannot be hit.
    /// </summary>
    public const float ACTIVE_LINE = 250f;
    /// <summary>
    /// Each boundary is shared by two bands, so moving one line resizes both: raising GREAT_LINE to
    /// 320 widens Cool to 70 units and narrows Great to 30.
    /// </summary>
    public const float GREAT_LINE = 300f;
    public const float EXCELLENT_LINE = 350f;
    public const float DOWN_PERFECT_LINE = 400f;
    public const float TOP_PERFECT_LINE = 500f;
    /// <summary>
    /// The 50 units from TOP_PERFECT_LINE at 500 up to here fall in none of the four scoring bands.
    /// </summary>
    public const float TOP_LINE = 550f;

    /// <summary>
    /// X of the five lanes the beat maps' positions 0..4 pick; InitConstant spreads them over the
    /// canvas width.
    /// </summary>
    public static float[] SPRITE_POS = new float[] { -360f, -180f, 0f, 180f, 360f };

    /// <summary>
    /// PlayerPrefs keys of the saved skin slots, indexed by EffectType (Head, Glass, Nose, Mouth,
    /// Other); weapons are never saved.
    /// </summary>
    public static string[] FACE_POS = new string[] { "FacePosHead", "FacePosGlass", "FacePosNose", "FacePosMouth", "FacePosOther" };
    public const string EMPTY_SLOT = "empty";

    /// <summary>
    /// Resources folder of the face filter prefabs, named by filter id.
    /// </summary>
    public const string PATH_FILTER = "Filter/Prefabs/";

    /// <summary>
    /// The pool the score effects spawn from; equals PoolTag.SFX, as the same prefabs are spawned
    /// from both.
    /// </summary>
    public const string TAG_SFX = "SFX";

    /// <summary>
    /// Set while a random match search runs.
    /// </summary>
    public static bool isFinding;

    /// <summary>
    /// Rewrites SPRITE_POS element by element in place, so every holder of the array sees the new
    /// lanes, and the preset values hold only until the first call. Calling it again after the
    /// canvas width changes recomputes the lanes from the new width.
    /// </summary>
    public static void InitConstant()
    {
        // The canvas is split into sixths: the outer lanes sit two steps from the centre, one step
        // (a sixth of the width) in from each edge. A width of 1080 gives a step of 180 and lanes
        // at -360, -180, 0, 180 and 360, the same as the preset values.
        float step = CanvasResize.Width / 6f;
        for (int i = 0; i < SPRITE_POS.Length; i++)
        {
            // Subtracting 2 puts index 2 at x 0; this fixed offset centres the lanes only while
            // the array has exactly five entries.
            SPRITE_POS[i] = (i - 2) * step;
        }
    }

    /// <summary>
    /// English country names by ISO 3166-1 alpha-2 code, in either case.
    /// </summary>
    public static Dictionary<string, string> ListCountries = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
    {
        { "AD", "Andorra" },
        { "AE", "United Arab Emirates" },
        { "AF", "Afghanistan" },
        { "AG", "Antigua and Barbuda" },
        { "AI", "Anguilla" },
        { "AL", "Albania" },
        { "AM", "Armenia" },
        { "AO", "Angola" },
        { "AQ", "Antarctica" },
        { "AR", "Argentina" },
        { "AS", "American Samoa" },
        { "AT", "Austria" },
        { "AU", "Australia" },
        { "AW", "Aruba" },
        { "AX", "Aland Islands" },
        { "AZ", "Azerbaijan" },
        { "BA", "Bosnia and Herzegovina" },
        { "BB", "Barbados" },
        { "BD", "Bangladesh" },
        { "BE", "Belgium" },
        { "BF", "Burkina Faso" },
        { "BG", "Bulgaria" },
        { "BH", "Bahrain" },
        { "BI", "Burundi" },
        { "BJ", "Benin" },
        { "BL", "Saint Barthelemy" },
        { "BM", "Bermuda" },
        { "BN", "Brunei" },
        { "BO", "Bolivia" },
        { "BQ", "Caribbean Netherlands" },
        { "BR", "Brazil" },
        { "BS", "Bahamas" },
        { "BT", "Bhutan" },
        { "BV", "Bouvet Island" },
        { "BW", "Botswana" },
        { "BY", "Belarus" },
        { "BZ", "Belize" },
        { "CA", "Canada" },
        { "CC", "Cocos (Keeling) Islands" },
        { "CD", "DR Congo" },
        { "CF", "Central African Republic" },
        { "CG", "Congo" },
        { "CH", "Switzerland" },
        { "CI", "Cote d'Ivoire" },
        { "CK", "Cook Islands" },
        { "CL", "Chile" },
        { "CM", "Cameroon" },
        { "CN", "China" },
        { "CO", "Colombia" },
        { "CR", "Costa Rica" },
        { "CU", "Cuba" },
        { "CV", "Cape Verde" },
        { "CW", "Curacao" },
        { "CX", "Christmas Island" },
        { "CY", "Cyprus" },
        { "CZ", "Czechia" },
        { "DE", "Germany" },
        { "DJ", "Djibouti" },
        { "DK", "Denmark" },
        { "DM", "Dominica" },
        { "DO", "Dominican Republic" },
        { "DZ", "Algeria" },
        { "EC", "Ecuador" },
        { "EE", "Estonia" },
        { "EG", "Egypt" },
        { "EH", "Western Sahara" },
        { "ER", "Eritrea" },
        { "ES", "Spain" },
        { "ET", "Ethiopia" },
        { "FI", "Finland" },
        { "FJ", "Fiji" },
        { "FK", "Falkland Islands" },
        { "FM", "Micronesia" },
        { "FO", "Faroe Islands" },
        { "FR", "France" },
        { "GA", "Gabon" },
        { "GB", "United Kingdom" },
        { "GD", "Grenada" },
        { "GE", "Georgia" },
        { "GF", "French Guiana" },
        { "GG", "Guernsey" },
        { "GH", "Ghana" },
        { "GI", "Gibraltar" },
        { "GL", "Greenland" },
        { "GM", "Gambia" },
        { "GN", "Guinea" },
        { "GP", "Guadeloupe" },
        { "GQ", "Equatorial Guinea" },
        { "GR", "Greece" },
        { "GS", "South Georgia and the South Sandwich Islands" },
        { "GT", "Guatemala" },
        { "GU", "Guam" },
        { "GW", "Guinea-Bissau" },
        { "GY", "Guyana" },
        { "HK", "Hong Kong" },
        { "HM", "Heard Island and McDonald Islands" },
        { "HN", "Honduras" },
        { "HR", "Croatia" },
        { "HT", "Haiti" },
        { "HU", "Hungary" },
        { "ID", "Indonesia" },
        { "IE", "Ireland" },
        { "IL", "Israel" },
        { "IM", "Isle of Man" },
        { "IN", "India" },
        { "IO", "British Indian Ocean Territory" },
        { "IQ", "Iraq" },
        { "IR", "Iran" },
        { "IS", "Iceland" },
        { "IT", "Italy" },
        { "JE", "Jersey" },
        { "JM", "Jamaica" },
        { "JO", "Jordan" },
        { "JP", "Japan" },
        { "KE", "Kenya" },
        { "KG", "Kyrgyzstan" },
        { "KH", "Cambodia" },
        { "KI", "Kiribati" },
        { "KM", "Comoros" },
        { "KN", "Saint Kitts and Nevis" },
        { "KP", "North Korea" },
        { "KR", "South Korea" },
        { "KW", "Kuwait" },
        { "KY", "Cayman Islands" },
        { "KZ", "Kazakhstan" },
        { "LA", "Laos" },
        { "LB", "Lebanon" },
        { "LC", "Saint Lucia" },
        { "LI", "Liechtenstein" },
        { "LK", "Sri Lanka" },
        { "LR", "Liberia" },
        { "LS", "Lesotho" },
        { "LT", "Lithuania" },
        { "LU", "Luxembourg" },
        { "LV", "Latvia" },
        { "LY", "Libya" },
        { "MA", "Morocco" },
        { "MC", "Monaco" },
        { "MD", "Moldova" },
        { "ME", "Montenegro" },
        { "MF", "Saint Martin" },
        { "MG", "Madagascar" },
        { "MH", "Marshall Islands" },
        { "MK", "North Macedonia" },
        { "ML", "Mali" },
        { "MM", "Myanmar" },
        { "MN", "Mongolia" },
        { "MO", "Macao" },
        { "MP", "Northern Mariana Islands" },
        { "MQ", "Martinique" },
        { "MR", "Mauritania" },
        { "MS", "Montserrat" },
        { "MT", "Malta" },
        { "MU", "Mauritius" },
        { "MV", "Maldives" },
        { "MW", "Malawi" },
        { "MX", "Mexico" },
        { "MY", "Malaysia" },
        { "MZ", "Mozambique" },
        { "NA", "Namibia" },
        { "NC", "New Caledonia" },
        { "NE", "Niger" },
        { "NF", "Norfolk Island" },
        { "NG", "Nigeria" },
        { "NI", "Nicaragua" },
        { "NL", "Netherlands" },
        { "NO", "Norway" },
        { "NP", "Nepal" },
        { "NR", "Nauru" },
        { "NU", "Niue" },
        { "NZ", "New Zealand" },
        { "OM", "Oman" },
        { "PA", "Panama" },
        { "PE", "Peru" },
        { "PF", "French Polynesia" },
        { "PG", "Papua New Guinea" },
        { "PH", "Philippines" },
        { "PK", "Pakistan" },
        { "PL", "Poland" },
        { "PM", "Saint Pierre and Miquelon" },
        { "PN", "Pitcairn Islands" },
        { "PR", "Puerto Rico" },
        { "PS", "Palestine" },
        { "PT", "Portugal" },
        { "PW", "Palau" },
        { "PY", "Paraguay" },
        { "QA", "Qatar" },
        { "RE", "Reunion" },
        { "RO", "Romania" },
        { "RS", "Serbia" },
        { "RU", "Russia" },
        { "RW", "Rwanda" },
        { "SA", "Saudi Arabia" },
        { "SB", "Solomon Islands" },
        { "SC", "Seychelles" },
        { "SD", "Sudan" },
        { "SE", "Sweden" },
        { "SG", "Singapore" },
        { "SH", "Saint Helena" },
        { "SI", "Slovenia" },
        { "SJ", "Svalbard and Jan Mayen" },
        { "SK", "Slovakia" },
        { "SL", "Sierra Leone" },
        { "SM", "San Marino" },
        { "SN", "Senegal" },
        { "SO", "Somalia" },
        { "SR", "Suriname" },
        { "SS", "South Sudan" },
        { "ST", "Sao Tome and Principe" },
        { "SV", "El Salvador" },
        { "SX", "Sint Maarten" },
        { "SY", "Syria" },
        { "SZ", "Eswatini" },
        { "TC", "Turks and Caicos Islands" },
        { "TD", "Chad" },
        { "TF", "French Southern Territories" },
        { "TG", "Togo" },
        { "TH", "Thailand" },
        { "TJ", "Tajikistan" },
        { "TK", "Tokelau" },
        { "TL", "Timor-Leste" },
        { "TM", "Turkmenistan" },
        { "TN", "Tunisia" },
        { "TO", "Tonga" },
        { "TR", "Turkey" },
        { "TT", "Trinidad and Tobago" },
        { "TV", "Tuvalu" },
        { "TW", "Taiwan" },
        { "TZ", "Tanzania" },
        { "UA", "Ukraine" },
        { "UG", "Uganda" },
        { "UM", "United States Minor Outlying Islands" },
        { "US", "United States" },
        { "UY", "Uruguay" },
        { "UZ", "Uzbekistan" },
        { "VA", "Vatican City" },
        { "VC", "Saint Vincent and the Grenadines" },
        { "VE", "Venezuela" },
        { "VG", "British Virgin Islands" },
        { "VI", "U.S. Virgin Islands" },
        { "VN", "Vietnam" },
        { "VU", "Vanuatu" },
        { "WF", "Wallis and Futuna" },
        { "WS", "Samoa" },
        { "YE", "Yemen" },
        { "YT", "Mayotte" },
        { "ZA", "South Africa" },
        { "ZM", "Zambia" },
        { "ZW", "Zimbabwe" },
    };
}
