/*
 * Builds the game's selectable team kits from a hard-coded table of "label:value" strings when the
 * component wakes. Awake runs decodeArray, which first calls GetArray to fill teamStrings and
 * replace teamList with an empty list. It then turns each table row into a team with a display
 * name, parsed colours and a cost string. Rows from index 4 onward are decoded and appended first;
 * the first four rows are then decoded with unlock and selection flags and inserted at the front,
 * so the final list order matches the table order. The finished list is copied into the public
 * teams array.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// Both public fields are rebuilt on every decode, so values assigned to them in the Inspector are
/// replaced once Awake has run. The component keeps no other state between decodes apart from the
/// string table.
/// </summary>
public class TeamDecoder : MonoBehaviour
{
    /// <summary>
    /// Array copy of teamList made at the very end of decodeArray, in the same order as the table
    /// rows. Until this component's Awake has run it still holds whatever was serialized, so other
    /// components should read it only after that point.
    /// </summary>
    public team[] teams;
    /// <summary>
    /// Replaced with a new empty list by GetArray on each decode, so calling decodeArray again does
    /// not pile up duplicate entries. After a decode, list index equals table row index; for
    /// example, index 4 holds the team built from the "ALGERIA" row.
    /// </summary>
    public List<team> teamList;

    /// <summary>
    /// Rectangular table with one row per team and one "label:value" cell per column. decodeArray
    /// picks cells by column position, not by label text, so reordering or inserting columns
    /// changes which team field each value lands in.
    /// </summary>
    private string[,] teamStrings;

    /// <summary>
    /// Unity calls Awake once per component instance. For objects present when a scene loads, every
    /// Awake runs before any Start, so teams is filled before other components' Start methods can
    /// read it.
    /// </summary>
    private void Awake()
    {
        // Runs the whole build: table, list, then array.
        decodeArray();
    }
    /// <summary>
    /// Detailed List of customisation parameters associated with Teams.
    /// The teams available are:
    //  Hair light, Skin light, Hand light, Sleeve light, Stripe 1 light, Stripe 2 light, Shorts light, Socks light, Shoes light, Player cost
    /// </summary>
    private void GetArray()
    {
        // Because this is a rectangular array literal, every row must have exactly 13 cells or the
        // code will not compile. Column positions are 0 Scheme, 1 Display Name, 2 Free, 3 Hair, 4
        // Skin, 5 Hand, 6 Sleeve, 7 Stripe 1, 8 Stripe 2, 9 Shorts, 10 Socks, 11 Shoes and 12
        // Player cost. decodeArray never reads columns 0, 2 and 5. Rows 0 to 3 get the special
        // unlock and selection handling in decodeArray, so a new team that should sit among them
        // must be placed with that in mind.
        teamStrings = new string[,]{
        {"Scheme:Goalie red"	,"Display Name:TEAM RED"	,"Free:TRUE"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffffff"	,"Stripe 1 light:f64056"	,"Stripe 2 light:f64056"	,"Shorts light:ffffff"	,"Socks light:f64056"	,"Shoes light:333333"	,"Player cost:100"},
        {"Scheme:Goalie blue"	,"Display Name:TEAM BLUE"	,"Free:TRUE"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffffff"	,"Stripe 1 light:0090ff"	,"Stripe 2 light:0090ff"	,"Shorts light:ffffff"	,"Socks light:0090ff"	,"Shoes light:333333"	,"Player cost:100"},
        {"Scheme:Tiny Striker"	,"Display Name:TINY STRIKER"	,"Free:TRUE"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffffff"	,"Stripe 1 light:1992fb"	,"Stripe 2 light:ffffff"	,"Shorts light:ffffff"	,"Socks light:1992fb"	,"Shoes light:333333"  	,"Player cost:100"},
        {"Scheme:Tiny Goalie"	,"Display Name:TINY GOALIE"	,"Free:TRUE"	,"Hair light:45271e"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:007a46"	,"Stripe 1 light:00be6e"	,"Stripe 2 light:00be6e"	,"Shorts light:007a46"	,"Socks light:00be6e"	,"Shoes light:333333"	,"Player cost:100"},
        {"Scheme:ALG"	    ,"Display Name:ALGERIA"  	,"Free:TRUE"	,"Hair light:2a2a2a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:8ad673"	,"Stripe 1 light:ffffff"	,"Stripe 2 light:ffffff"	,"Shorts light:eeeeee"	,"Socks light:ffffff"	,"Shoes light:8ad673"	,"Player cost:100"},
        {"Scheme:ARG"	    ,"Display Name:ARGENTINA"	,"Free:"	,"Hair light:2a2a2a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffffff"	,"Stripe 1 light:60bbdf"	,"Stripe 2 light:ffffff"	,"Shorts light:ffffff"	,"Socks light:ffffff"	,"Shoes light:aade4d"	,"Player cost:100"},
        {"Scheme:Altletico Madrid","Display Name:ATLETICO"  	,"Free:"	,"Hair light:392a16"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffffff"	,"Stripe 1 light:ec1b1f"	,"Stripe 2 light:ffffff"	,"Shorts light:4a6ab7"	,"Socks light:e01a0d"	,"Shoes light:f5eede","Player cost:500"},
        {"Scheme:AUS"	    ,"Display Name:AUSTRALIA"	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:1f6553"	,"Stripe 1 light:fbb90d"	,"Stripe 2 light:fbb90d"	,"Shorts light:1f6553"	,"Socks light:ffffff"	,"Shoes light:ff8b3b"	,"Player cost:100"},
        {"Scheme:Barcalona","Display Name:BARCA"   	,"Free:"	,"Hair light:392a16"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:424e82"	,"Stripe 1 light:da466a"	,"Stripe 2 light:424e82"	,"Shorts light:424e82"	,"Socks light:424e82"	,"Shoes light:fafde8"	,"Player cost:500"},
        {"Scheme:Beijing Guoan","Display Name:BEIJING"	,"Free:"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:244e40"	,"Stripe 1 light:30c585"	,"Stripe 2 light:30c585"	,"Shorts light:30c585"	,"Socks light:30c585"	,"Shoes light:ffffff"	,"Player cost:100"},
        {"Scheme:BEL"	    ,"Display Name:BELGIUM"  	,"Free:"	,"Hair light:2a2a2a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffb800"	,"Stripe 1 light:f1031b"	,"Stripe 2 light:f1031b"	,"Shorts light:f1031b"	,"Socks light:f1031b"	,"Shoes light:ffffff"	,"Player cost:100"},
        {"Scheme:BIH"	    ,"Display Name:BOSNIA HERZ","Free:TRUE"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffffff"	,"Stripe 1 light:3d43ce"	,"Stripe 2 light:3d43ce"	,"Shorts light:3d43ce"	,"Socks light:3d43ce"	,"Shoes light:ffffff"	,"Player cost:100"},
        {"Scheme:BRZ"	    ,"Display Name:BRAZIL"   	,"Free:TRUE"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:098950"	,"Stripe 1 light:fde200"	,"Stripe 2 light:fde200"	,"Shorts light:335fb8"	,"Socks light:ffffff"	,"Shoes light:333333"	,"Player cost:100"},
        {"Scheme:Busan IPark"	,"Display Name:BUSAN"   	,"Free:TRUE"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:ff485a"	,"Stripe 1 light:ff485a"	,"Stripe 2 light:ff485a"	,"Shorts light:ffffff"	,"Socks light:cec8c5"	,"Shoes light:ffffff"	,"Player cost:250"},
        {"Scheme:CMR"	    ,"Display Name:CAMEROON" 	,"Free:TRUE"	,"Hair light:2a2a2a"	,"Skin light:6b4e4a"	,"Hand light:6b4e4a"	,"Sleeve light:fde739"	,"Stripe 1 light:2ea184"	,"Stripe 2 light:2ea184"	,"Shorts light:ee320c"	,"Socks light:fde739"	,"Shoes light:ffffff"	,"Player cost:100"},
        {"Scheme:CEL"	    ,"Display Name:CELTIC"   	,"Free:"	,"Hair light:2a2a2a"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:007a46"	,"Stripe 1 light:007a46"	,"Stripe 2 light:ffffff"	,"Shorts light:ffffff"	,"Socks light:007a46"	,"Shoes light:f3730b"	,"Player cost:500"},
        {"Scheme:CHI"	    ,"Display Name:CHILE"    	,"Free:TRUE"	,"Hair light:2a2a2a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffffff"	,"Stripe 1 light:cb2f30"	,"Stripe 2 light:cb2f30"	,"Shorts light:2b43bd"	,"Socks light:2b43bd"	,"Shoes light:cb2f30"	,"Player cost:100"},
        {"Scheme:COL"	    ,"Display Name:COLOMBIA" 	,"Free:"	,"Hair light:2a2a2a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:fae83e"	,"Stripe 1 light:333333"	,"Stripe 2 light:fae83e"	,"Shorts light:ffffff"	,"Socks light:ffffff"	,"Shoes light:e75d39"	,"Player cost:100"},
        {"Scheme:CRC"	    ,"Display Name:COSTA RICA"	,"Free:TRUE"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:003bbd"	,"Stripe 1 light:db2532"	,"Stripe 2 light:db2532"	,"Shorts light:003bbd"	,"Socks light:ffffff"	,"Shoes light:db2532"	,"Player cost:100"},
        {"Scheme:CRO"	    ,"Display Name:CROATIA"  	,"Free:"	,"Hair light:392a16"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:c60017"	,"Stripe 1 light:c60017"	,"Stripe 2 light:ffffff"	,"Shorts light:ffffff"	,"Socks light:0038b5"	,"Shoes light:ffffff"	,"Player cost:100"},
        {"Scheme:FC Dallas"	,"Display Name:DALLAS RED"	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:d10027"	,"Stripe 1 light:d10027"	,"Stripe 2 light:d10027"	,"Shorts light:d10027"	,"Socks light:d10027"	,"Shoes light:ffffff"	,"Player cost:250"},
        {"Scheme:Dynamo Kyiv","Display Name:D KYIV" 	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:fcfcfc"	,"Stripe 1 light:fcfcfc"	,"Stripe 2 light:fcfcfc"	,"Shorts light:fcfcfc"	,"Socks light:7a8e9f"	,"Shoes light:769da8"	,"Player cost:500"},
        {"Scheme:Dnipro Dnipropetrovsk","Display Name:DNIPRO"	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:5d8bc6"	,"Stripe 1 light:5d8bc6"	,"Stripe 2 light:ffffff"	,"Shorts light:4d7cc4"	,"Socks light:5478b4"	,"Shoes light:f0eedf"	,"Player cost:250"},
        {"Scheme:Shakhtar Donetsk","Display Name:DONETSK" 	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:111516"	,"Stripe 1 light:ff7a3f"	,"Stripe 2 light:111516"	,"Shorts light:111516"	,"Socks light:ff7a3f"	,"Shoes light:d0fb30"	,"Player cost:250"},
        {"Scheme:Borussia Dortmund"	,"Display Name:DORTMUND"	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:191919"	,"Stripe 1 light:f2ef04"	,"Stripe 2 light:f2ef04"	,"Shorts light:191919"	,"Socks light:cac154"	,"Shoes light:fbf6ff"	,"Player cost:500"},
        {"Scheme:ECU"	    ,"Display Name:ECUADOR"  	,"Free:"	,"Hair light:2a2a2a"	,"Skin light:9e8469"	,"Hand light:9e8469"	,"Sleeve light:335ebc"	,"Stripe 1 light:ffde00"	,"Stripe 2 light:ffde00"	,"Shorts light:335ebc"	,"Socks light:c41d25"	,"Shoes light:ffde00"	,"Player cost:100"},
        {"Scheme:ENG"	    ,"Display Name:ENGLAND"  	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:d53021"	,"Stripe 1 light:ffffff"	,"Stripe 2 light:ffffff"	,"Shorts light:eeeeee"	,"Socks light:ffffff"	,"Shoes light:d53021"	,"Player cost:100"},
        {"Scheme:FRA"	    ,"Display Name:FRANCE"   	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffffff"	,"Stripe 1 light:314577"	,"Stripe 2 light:314577"	,"Shorts light:ffffff"	,"Socks light:d53021"	,"Shoes light:ffffff"	,"Player cost:100"},
        {"Scheme:GER"	    ,"Display Name:GERMANY"  	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:800012"	,"Stripe 1 light:ffffff"	,"Stripe 2 light:ffffff"	,"Shorts light:d6d6d6"	,"Socks light:ffffff"	,"Shoes light:6cace5"	,"Player cost:100"},
        {"Scheme:GHA"	    ,"Display Name:GHANA"    	,"Free:TRUE"	,"Hair light:2a2a2a"	,"Skin light:6b4e4a"	,"Hand light:6b4e4a"	,"Sleeve light:eddd63"	,"Stripe 1 light:ffffff"	,"Stripe 2 light:ffffff"	,"Shorts light:eeeeee"	,"Socks light:ffffff"	,"Shoes light:d53021"	,"Player cost:100"},
        {"Scheme:GRE"	    ,"Display Name:GREECE"   	,"Free:"	,"Hair light:2a2a2a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffffff"	,"Stripe 1 light:3267b3"	,"Stripe 2 light:3267b3"	,"Shorts light:27529e"	,"Socks light:27529e"	,"Shoes light:d53021"	,"Player cost:100"},
        {"Scheme:Guangzhou Evergrande","Display Name:GUANGDONG"	,"Free:"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:fd4a5d"	,"Stripe 1 light:fd4a5d"	,"Stripe 2 light:fd4a5d"	,"Shorts light:ffffff"	,"Socks light:fd4a5d"	,"Shoes light:e3d3c8"	,"Player cost:250"},
        {"Scheme:Sanfrecce Hiroshima","Display Name:HIROSHIMA","Free:"	,"Hair light:2a2a2a"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:8671c8"	,"Stripe 1 light:3a345f"	,"Stripe 2 light:3a345f"	,"Shorts light:3a345f"	,"Socks light:3a345f"	,"Shoes light:ffffff"	,"Player cost:250"},
        {"Scheme:HON"	    ,"Display Name:HONDURAS" 	,"Free:TRUE"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:175794"	,"Stripe 1 light:ffffff"	,"Stripe 2 light:ffffff"	,"Shorts light:eeeeee"	,"Socks light:dfdfdf"	,"Shoes light:d53021"	,"Player cost:100"},
        {"Scheme:Inter Milan"	,"Display Name:INTER"    	,"Free:"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:3665b3"	,"Stripe 1 light:546382"	,"Stripe 2 light:3665b3"	,"Shorts light:252628"	,"Socks light:140a13"	,"Shoes light:e9e7ea"	,"Player cost:500"},
        {"Scheme:IRN"	    ,"Display Name:IRAN"     	,"Free:"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:c51905"	,"Stripe 1 light:ffffff"	,"Stripe 2 light:ffffff"	,"Shorts light:dfdfdf"	,"Socks light:ffffff"	,"Shoes light:c51905"	,"Player cost:100"},
        {"Scheme:ITA"	    ,"Display Name:ITALY"    	,"Free:"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:ffffff"	,"Stripe 1 light:2850cc"	,"Stripe 2 light:2850cc"	,"Shorts light:ffffff"	,"Socks light:2850cc"	,"Shoes light:d53021"	,"Player cost:100"},
        {"Scheme:CIV"	    ,"Display Name:IVORY COAST","Free:TRUE"	,"Hair light:2a2a2a"	,"Skin light:6b4e4a"	,"Hand light:6b4e4a"	,"Sleeve light:28833d"	,"Stripe 1 light:fc8608"	,"Stripe 2 light:fc8608"	,"Shorts light:fc8608"	,"Socks light:fc8608"	,"Shoes light:ffffff"	,"Player cost:100"},
        {"Scheme:JPN"	    ,"Display Name:JAPAN"    	,"Free:"	,"Hair light:2a2a2a"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:f96e30"	,"Stripe 1 light:1f3696"	,"Stripe 2 light:1f3696"	,"Shorts light:1f3696"	,"Socks light:f96e30"	,"Shoes light:ffffff"	,"Player cost:100"},
        {"Scheme:Shandong Luneng"	,"Display Name:JINAN"    	,"Free:"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:f46927"	,"Stripe 1 light:f46927"	,"Stripe 2 light:f46927"	,"Shorts light:f46927"	,"Socks light:f46927"	,"Shoes light:edf594"	,"Player cost:250"},
        {"Scheme:Sporting Kansas City"	,"Display Name:KANSAS BLUE"	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:dce7fb"	,"Stripe 1 light:dce7fb"	,"Stripe 2 light:2d4e71"	,"Shorts light:dce7fb"	,"Socks light:dce7fb"	,"Shoes light:ffffff"	,"Player cost:250"},
        {"Scheme:Kashima Antlers"	,"Display Name:KASHIMA"  	,"Free:"	,"Hair light:2a2a2a"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:0b0a10"	,"Stripe 1 light:980a0a"	,"Stripe 2 light:980a0a"	,"Shorts light:0b0a10"	,"Socks light:d12a32"	,"Shoes light:ffffff"	,"Player cost:250"},
        {"Scheme:Kashiwa Reysol"	,"Display Name:KASHIWA"  	,"Free:"	,"Hair light:2a2a2a"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:fff561"	,"Stripe 1 light:fff561"	,"Stripe 2 light:fff561"	,"Shorts light:fff561"	,"Socks light:fff561"	,"Shoes light:ffffff"	,"Player cost:250"},
        {"Scheme:Real Sociedad"	,"Display Name:LA REAL"  	,"Free:"	,"Hair light:392a16"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffffff"	,"Stripe 1 light:4e81c7"	,"Stripe 2 light:ffffff"	,"Shorts light:ffffff"	,"Socks light:4e81c7"	,"Shoes light:f9f9e6"	,"Player cost:500"},
        {"Scheme:Los Angeles Galaxy","Display Name:LA WHITE"	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffffff"	,"Stripe 1 light:ffffff"	,"Stripe 2 light:ffffff"	,"Shorts light:ffffff"	,"Socks light:ffffff"	,"Shoes light:eb553a"	,"Player cost:500"},
        {"Scheme:Bayer Leverkusen"	,"Display Name:LEVERKUSEN",	"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:fd2236"	,"Stripe 1 light:010000"	,"Stripe 2 light:010000"	,"Shorts light:010000"	,"Socks light:010000"	,"Shoes light:010000"	,"Player cost:250"},
        {"Scheme:Lazio"	    ,"Display Name:LEZIO ROME"	,"Free:"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:9cc6ec"	,"Stripe 1 light:9cc6ec"	,"Stripe 2 light:9cc6ec"	,"Shorts light:ffffff"	,"Socks light:ffffff"	,"Shoes light:e56e4c"	,"Player cost:250"},
        {"Scheme:Lille"	    ,"Display Name:LILLE"    	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:303552"	,"Stripe 1 light:c20022"	,"Stripe 2 light:c20022"	,"Shorts light:3b3163"	,"Socks light:3b3163"	,"Shoes light:ff16a6"	,"Player cost:250"},
        {"Scheme:Lokomotiv Moscow","Display Name:LOCOMOTIVE"   	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:d7333c"	,"Stripe 1 light:8d182a"	,"Stripe 2 light:8d182a"	,"Shorts light:679a87"	,"Socks light:d7333c"	,"Shoes light:f4f3f2"	,"Player cost:250"},
        {"Scheme:Chelsea"	,"Display Name:LONDON FC"	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:3864ad"	,"Stripe 1 light:3864ad"	,"Stripe 2 light:3864ad"	,"Shorts light:3864ad"	,"Socks light:ffffff"	,"Shoes light:e1e6e6"	,"Player cost:500"},
        {"Scheme:Arsenal"	,"Display Name:LONDON RED"	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffffff"	,"Stripe 1 light:d8251d"	,"Stripe 2 light:d8251d"	,"Shorts light:ffffff"	,"Socks light:ffffff"	,"Shoes light:a7b93f"	,"Player cost:500"},
        {"Scheme:Lyon"	    ,"Display Name:LYON"     	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:b71419"	,"Stripe 1 light:ffffff"	,"Stripe 2 light:ffffff"	,"Shorts light:ffffff"	,"Socks light:ffffff"	,"Shoes light:78c6d2"	,"Player cost:250"},
        {"Scheme:Man City"	,"Display Name:MAN BLUE" 	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:addefc"	,"Stripe 1 light:addefc"	,"Stripe 2 light:addefc"	,"Shorts light:ffffff"	,"Socks light:ffffff"	,"Shoes light:58c7f2"	,"Player cost:500"},
        {"Scheme:Man Utd"	,"Display Name:MAN RED"  	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:eb1835"	,"Stripe 1 light:eb1835"	,"Stripe 2 light:eb1835"	,"Shorts light:ffffff"	,"Socks light:10101" 	,"Shoes light:eee2e6"	,"Player cost:500"},
        {"Scheme:Real Madrid"	,"Display Name:MADRID"   	,"Free:"	,"Hair light:392a16"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:f3f2fb"	,"Stripe 1 light:f3f2fb"	,"Stripe 2 light:f3f2fb"	,"Shorts light:f3f2fb"	,"Socks light:f3f2fb"	,"Shoes light:fff5f6"	,"Player cost:500"},
        {"Scheme:Liverpool"	,"Display Name:MERSEY RED"	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:d40035"	,"Stripe 1 light:d40035"	,"Stripe 2 light:d40035"	,"Shorts light:d40035"	,"Socks light:98001e"	,"Shoes light:e8e6e7"	,"Player cost:500"},
        {"Scheme:MEX"	    ,"Display Name:MEXICO"   	,"Free:"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:ffffff"	,"Stripe 1 light:28825c"	,"Stripe 2 light:28825c"	,"Shorts light:ffffff"	,"Socks light:d90b22"	,"Shoes light:ffffff"	,"Player cost:100"},
        {"Scheme:AC Milan"	,"Display Name:MILAN"    	,"Free:"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:2e2425"	,"Stripe 1 light:d22f35"	,"Stripe 2 light:2e2425"	,"Shorts light:ffffff"	,"Socks light:0c0c0c"	,"Shoes light:c9c9cb"	,"Player cost:500"},
        {"Scheme:AS Monaco"	,"Display Name:MONACO"   	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffffff"	,"Stripe 1 light:ffffff"	,"Stripe 2 light:ff3b33"	,"Shorts light:ffffff"	,"Socks light:ffffff"	,"Shoes light:dfedcb"	,"Player cost:100"},
        {"Scheme:CSKA Moscow","Display Name:RB MOSCOW" 	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:fe4d4d"	,"Stripe 1 light:fe4d4d"	,"Stripe 2 light:fe4d4d"	,"Shorts light:2a6bfb"	,"Socks light:2a6bfb"	,"Shoes light:ccccd4"	,"Player cost:250"},
        {"Scheme:Spartak Moscow","Display Name:RW MOSCOW","Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ea0e1a"	,"Stripe 1 light:ea0e1a"	,"Stripe 2 light:ea0e1a"	,"Shorts light:ffffff"	,"Socks light:ea0e1a"	,"Shoes light:ffffff"	,"Player cost:250"},
        {"Scheme:Dynamo Moscow","Display Name:WB MOSCOW"	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:637cd6"	,"Stripe 1 light:637cd6"	,"Stripe 2 light:637cd6"	,"Shorts light:637cd6"	,"Socks light:637cd6"	,"Shoes light:ffe85f"	,"Player cost:250"},
        {"Scheme:Bayern Munich"	,"Display Name:MUNICH"   	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:d1040b"	,"Stripe 1 light:d1040b"	,"Stripe 2 light:d1040b"	,"Shorts light:d1040b"	,"Socks light:d1040b"	,"Shoes light:ade068"	,"Player cost:500"},
        {"Scheme:Nagoya Grampus"	,"Display Name:NAGOYA"   	,"Free:"	,"Hair light:2a2a2a"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:d14629"	,"Stripe 1 light:d14629"	,"Stripe 2 light:e08534"	,"Shorts light:242529"	,"Socks light:d14629"	,"Shoes light:fff349"	,"Player cost:250"},
        {"Scheme:NED"	    ,"Display Name:NETHERLANDS"	,"Free:"	,"Hair light:392a16"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffffff"	,"Stripe 1 light:ff7312"	,"Stripe 2 light:ff7312"	,"Shorts light:ffffff"	,"Socks light:ff7312"	,"Shoes light:ffffff"	,"Player cost:100"},
        {"Scheme:NGA"	    ,"Display Name:NIGERIA"  	,"Free:"	,"Hair light:2a2a2a"	,"Skin light:6b4e4a"	,"Hand light:6b4e4a"	,"Sleeve light:ffffff"	,"Stripe 1 light:2acf95"	,"Stripe 2 light:2acf95"	,"Shorts light:2acf95"	,"Socks light:2acf95"	,"Shoes light:d53021"	,"Player cost:100"},
        {"Scheme:New York Red Bulls"	,"Display Name:NY RED"   	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:c5c0c5"	,"Stripe 1 light:c5c0c5"	,"Stripe 2 light:c5c0c5"	,"Shorts light:b23045"	,"Socks light:ffffff"	,"Shoes light:ee7141"	,"Player cost:500"},
        {"Scheme:Chornomorets Odesa"	,"Display Name:ODESSA"   	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffffff"	,"Stripe 1 light:ffffff"	,"Stripe 2 light:ffffff"	,"Shorts light:ffffff"	,"Socks light:ffffff"	,"Shoes light:030004"	,"Player cost:250"},
        {"Scheme:Paris Saint-Germain"	,"Display Name:PARIS"    	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:b60d06"	,"Stripe 1 light:2b2c5a"	,"Stripe 2 light:2b2c5a"	,"Shorts light:2b2c5a"	,"Socks light:2b2c5a"	,"Shoes light:f3aea9"	,"Player cost:500"},
        {"Scheme:Pohang Steelers"	,"Display Name:POHANG"   	,"Free:"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:ba3b44"	,"Stripe 1 light:1f1516"	,"Stripe 2 light:ba3b44"	,"Shorts light:1f1516"	,"Socks light:7d130d"	,"Shoes light:af4c60"	,"Player cost:250"},
        {"Scheme:POR"	    ,"Display Name:PORTUGAL" 	,"Free:"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:441815"	,"Stripe 1 light:be1927"	,"Stripe 2 light:be1927"	,"Shorts light:6e1324"	,"Socks light:be1927"	,"Shoes light:89d34a"	,"Player cost:100"},
        {"Scheme:RAN"	    ,"Display Name:RANGERS"  	,"Free:"	,"Hair light:45271e"	,"Skin light:e7c190"	,"Hand light: e7c190"	,"Sleeve light:4065bd"	,"Stripe 1 light:4065bd"	,"Stripe 2 light:4065bd"	,"Shorts light:ffffff"	,"Socks light:e83f28"	,"Shoes light:ffde00"	,"Player cost:500"},
        {"Scheme:Roma"	    ,"Display Name:ROME"     	,"Free:"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:c94f0c"	,"Stripe 1 light:99252c"	,"Stripe 2 light:99252c"	,"Shorts light:ffffff"	,"Socks light:70212b"	,"Shoes light:bbbbb9"	,"Player cost:500"},
        {"Scheme:RUS"	    ,"Display Name:RUSSIA"   	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffffff"	,"Stripe 1 light:dc302e"	,"Stripe 2 light:dc302e"	,"Shorts light:15358c"	,"Socks light:dc302e"	,"Shoes light:ffffff"	,"Player cost:100"},
        {"Scheme:Zenit St. Petersburg"	,"Display Name:SAINT PETERS","Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:25547c"	,"Stripe 1 light:34abca"	,"Stripe 2 light:34abca"	,"Shorts light:34abca"	,"Socks light:25547c"	,"Shoes light:f1efa2"	,"Player cost:250"},
        {"Scheme:Urawa Red Diamonds"	,"Display Name:SAITAMA"  	,"Free:"	,"Hair light:2a2a2a"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:cb0019"	,"Stripe 1 light:cb0019"	,"Stripe 2 light:cb0019"	,"Shorts light:ffffff"	,"Socks light:111313"	,"Shoes light:ffffff"	,"Player cost:250"},
        {"Scheme:Real Salt Lake"	,"Display Name:SALT LAKE",	"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:3f468a"	,"Stripe 1 light:f03139"	,"Stripe 2 light:f03139"	,"Shorts light:f03139"	,"Socks light:f03139"	,"Shoes light:e65280"	,"Player cost:250"},
        {"Scheme:Schalke 04"	,"Display Name:SCHALKE"  	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:4065bd"	,"Stripe 1 light:4065bd"	,"Stripe 2 light:4065bd"	,"Shorts light:ffffff"	,"Socks light:4065bd"	,"Shoes light:2f3b44"	,"Player cost:250"},
        {"Scheme:Seongnam FC"	,"Display Name:SEONGNAM"	,"Free:"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:ffd250"	,"Stripe 1 light:261f26"	,"Stripe 2 light:261f26"	,"Shorts light:261f26"	,"Socks light:ffffff"	,"Shoes light:c6403f"	,"Player cost:250"},
        {"Scheme:FC Seoul"	,"Display Name:SEOUL"    	,"Free:"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:cf202c"	,"Stripe 1 light:23192b"	,"Stripe 2 light:cf202c"	,"Shorts light:cf202c"	,"Socks light:cf202c"	,"Shoes light:ffffff"	,"Player cost:250"},
        {"Scheme:Saint-Etienne"	,"Display Name:S ETIENNE"	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:028752"	,"Stripe 1 light:028752"	,"Stripe 2 light:028752"	,"Shorts light:ffffff"	,"Socks light:028752"	,"Shoes light:aeb7c0"	,"Player cost:250"},
        {"Scheme:Shanghai Shenhua"	,"Display Name:SHANGHAI" 	,"Free:"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:f5c736"	,"Stripe 1 light:1eacf8"	,"Stripe 2 light:1eacf8"	,"Shorts light:1eacf8"	,"Socks light:1eacf8"	,"Shoes light:f5c736"	,"Player cost:250"},
        {"Scheme:Liaoning Whowin"	,"Display Name:SHENYANG" 	,"Free:"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:ed132b"	,"Stripe 1 light:ed132b"	,"Stripe 2 light:ed132b"	,"Shorts light:010101"	,"Socks light:a60007"	,"Shoes light:eb8779"	,"Player cost:250"},
        {"Scheme:Tavriya Simferopol"	,"Display Name:SIMFEROPOL",	"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:4973cb"	,"Stripe 1 light:4973cb"	,"Stripe 2 light:4973cb"	,"Shorts light:4973cb"	,"Socks light:4973cb"	,"Shoes light:ededed"	,"Player cost:250"},
        {"Scheme:KOR"	    ,"Display Name:SOUTH KOREA","Free:"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:482af1"	,"Stripe 1 light:dd3e3e"	,"Stripe 2 light:dd3e3e"	,"Shorts light:482af1"	,"Socks light:dd3e3e"	,"Shoes light:ffffff"	,"Player cost:100"},
        {"Scheme:SPA"	    ,"Display Name:SPAIN"    	,"Free:"	,"Hair light:392a16"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:e1debd"	,"Stripe 1 light:d81a26"	,"Stripe 2 light:d81a26"	,"Shorts light:d81a26"	,"Socks light:d81a26"	,"Shoes light:ffffff"	,"Player cost:100"},
        {"Scheme:Suwon Samsung Bluewings","Display Name:SUWON"  	,"Free:"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:0b62dd"	,"Stripe 1 light:0b62dd"	,"Stripe 2 light:0b62dd"	,"Shorts light:0b62dd"	,"Socks light:0b62dd"	,"Shoes light:fbe556"	,"Player cost:250"},
        {"Scheme:SWI"	    ,"Display Name:SWITZERLAND","Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffffff"	,"Stripe 1 light:c91f24"	,"Stripe 2 light:c91f24"	,"Shorts light:ffffff"	,"Socks light:c91f24"	,"Shoes light:ffffff"	,"Player cost:100"},
        {"Scheme:Juventus"	,"Display Name:TURIN"   	,"Free:"	,"Hair light:392a16"	,"Skin light:e7c190"	,"Hand light:e7c190"	,"Sleeve light:ffffff"	,"Stripe 1 light:0e0e10"	,"Stripe 2 light:ffffff"	,"Shorts light:ffffff"	,"Socks light:ffffff"	,"Shoes light:5b564f"	,"Player cost:250"},
        {"Scheme:URU"	    ,"Display Name:URUGUAY"  	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffffff"	,"Stripe 1 light:accefe"	,"Stripe 2 light:accefe"	,"Shorts light:2f3938"	,"Socks light:2f3938"	,"Shoes light:ffffff"	,"Player cost:100"},
        {"Scheme:USA"	    ,"Display Name:USA"      	,"Free:"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:272586"	,"Stripe 1 light:dfdfdf"	,"Stripe 2 light:dfdfdf"	,"Shorts light:ffffff"	,"Socks light:ffffff"	,"Shoes light:fa6a07"	,"Player cost:100"},
        {"Scheme:Valencia"	,"Display Name:VALENCIA",	"Free:"	,"Hair light:392a16"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:ffffff"	,"Stripe 1 light:ffffff"	,"Stripe 2 light:ffffff"	,"Shorts light:111111"	,"Socks light:ffffff"	,"Shoes light:1c1d17"	,"Player cost:100"},
        {"Scheme:Vfl Wolfsburg"	,"Display Name:WOLFSBURG"	,"Free:TRUE"	,"Hair light:804a3a"	,"Skin light:fac896"	,"Hand light:fac896"	,"Sleeve light:7bb55e"	,"Stripe 1 light:ffffff"	,"Stripe 2 light:7bb55e"	,"Shorts light:ffffff"	,"Socks light:ffffff"	,"Shoes light:f44834"	,"Player cost:250"}};

        // Starting from an empty list here is what keeps repeated decodes from duplicating
        // entries. It also means decodeArray must call this method before it adds anything.
        teamList = new List<team>();
    }
    /// <summary>
    /// Public and repeatable: each call rebuilds the table, the list and the array from scratch. It
    /// works in two passes so that rows 0 to 3 can receive the flag settings the other rows do not
    /// get. A parse failure in either pass is not reported, and a malformed cell can stop the build
    /// part-way.
    /// </summary>
    public void decodeArray()
    {
        // Has to come first. Without it, teamStrings would still be null when GetLength is called,
        // and teamList would be null when Add is called, and both calls would throw.
        GetArray();
        // Splitting on the colon separates label from value, and index [1] takes the text after
        // the first colon, up to any second colon. A cell with no colon splits into a single
        // element, so indexing [1] throws IndexOutOfRangeException and ends the decode.
        char[] charsToRemove = { ':' };  // Could add more characters if needed!

        // Each loop iteration below replaces this instance, so every row starts from a freshly
        // constructed team with the type's default field values.
        team tempTeam = new team();

        // Starts at row 4 and skips rows 0 to 3, which the second loop handles. Rows are appended
        // in table order, so when this loop ends, teamList[0] holds row 4, teamList[1] holds row
        // 5, and so on. GetLength(0) is the number of rows, so a row added to the table is picked
        // up without changing this bound.
        for (int i = 4; i < teamStrings.GetLength(0); i++)
        {
            // A fresh object for every row, so settings from one row cannot carry over into the
            // next.
            tempTeam = new team();
            // Column 1 supplies the shown name. For example, "Display Name:ALGERIA" splits into
            // "Display Name" and "ALGERIA", and the second part is stored. The Scheme text in
            // column 0 is not kept on the team.
            tempTeam.teamName = teamStrings[i, 1].Split(charsToRemove)[1];
            // Puts "#" in front of the hex digits so ColorUtility reads them as an HTML colour.
            // For example, "Hair light:804a3a" becomes "#804a3a", giving r = 128/255 ≈ 0.502, g =
            // 74/255 ≈ 0.290, b = 58/255 ≈ 0.227 and alpha 1. The bool that TryParseHtmlString
            // returns is discarded, so a value that fails to parse raises no error here.
            ColorUtility.TryParseHtmlString("#" + teamStrings[i, 3].Split(charsToRemove)[1], out tempTeam.hairColour);
            // Column 4 is skin. Column 5 (Hand) is skipped, so no hand colour is set on the team
            // by this method.
            ColorUtility.TryParseHtmlString("#" + teamStrings[i, 4].Split(charsToRemove)[1], out tempTeam.skinColour);
            // Column 6 supplies the sleeve colour.
            ColorUtility.TryParseHtmlString("#" + teamStrings[i, 6].Split(charsToRemove)[1], out tempTeam.sleevesColour);
            // Column 7, whose cells are labelled "Stripe 1 light", fills stripes2Colour. In the
            // TINY STRIKER row this means stripes2Colour receives 1992fb.
            ColorUtility.TryParseHtmlString("#" + teamStrings[i, 7].Split(charsToRemove)[1], out tempTeam.stripes2Colour);
            // Column 8, labelled "Stripe 2 light", fills stripes1Colour. In the same TINY STRIKER
            // row, stripes1Colour receives ffffff.
            ColorUtility.TryParseHtmlString("#" + teamStrings[i, 8].Split(charsToRemove)[1], out tempTeam.stripes1Colour);
            // Columns 9, 10 and 11 map to shorts, socks and shoes in their printed order.
            ColorUtility.TryParseHtmlString("#" + teamStrings[i, 9].Split(charsToRemove)[1], out tempTeam.shortsColour);
            ColorUtility.TryParseHtmlString("#" + teamStrings[i, 10].Split(charsToRemove)[1], out tempTeam.socksColour);
            ColorUtility.TryParseHtmlString("#" + teamStrings[i, 11].Split(charsToRemove)[1], out tempTeam.shoesColour);
            // The cost stays a string, such as "100", "250" or "500", so any code that needs a
            // number has to parse it. Column 2 (Free) is never read, so "Free:TRUE" versus "Free:"
            // makes no difference to the team built here.
            tempTeam.teamCost = teamStrings[i, 12].Split(charsToRemove)[1];
            // Appends, keeping table order among rows 4 and up.
            teamList.Add(tempTeam);
        }

        // Handles the first four table rows. The table must have at least four rows; otherwise the
        // row access below throws IndexOutOfRangeException.
        for (int i = 0; i < 4; i++)
        {
            // Fresh default team for each of the four leading rows.
            tempTeam = new team();
            if (i < 4)
            {
                // All four leading rows are unlocked. Row 0 is additionally marked
                // defenderSelected and row 2 strikerSelected. Rows decoded in the first loop get
                // no assignment to locked or either selection flag, so they keep whatever the team
                // type initializes them to.
                switch (i)
                {
                    // Row 0 ("Goalie red" scheme) becomes the default defender choice.
                    case 0:
                        tempTeam.locked = false;
                        tempTeam.defenderSelected = true;
                        break;
                    // Row 1 is only unlocked.
                    case 1:
                        tempTeam.locked = false;
                        break;
                    // Row 2 ("Tiny Striker" scheme) becomes the default striker choice.
                    case 2:
                        tempTeam.locked = false;
                        tempTeam.strikerSelected = true;
                        break;
                    // Row 3 is only unlocked.
                    case 3:
                        tempTeam.locked = false;
                        break;
                }
            }
            // Same column mapping as the first loop, including the swapped stripe fields. Any
            // change to which column feeds which field has to be made in both loops, or the
            // leading four teams will decode differently from the rest.
            tempTeam.teamName = teamStrings[i, 1].Split(charsToRemove)[1];
            // Same hair-colour parse as above, with the result again unchecked.
            ColorUtility.TryParseHtmlString("#" + teamStrings[i, 3].Split(charsToRemove)[1], out tempTeam.hairColour);
            ColorUtility.TryParseHtmlString("#" + teamStrings[i, 4].Split(charsToRemove)[1], out tempTeam.skinColour);
            // Sleeve, then the stripes: column 7 fills stripes2Colour and column 8 fills
            // stripes1Colour, as in the first loop.
            ColorUtility.TryParseHtmlString("#" + teamStrings[i, 6].Split(charsToRemove)[1], out tempTeam.sleevesColour);
            ColorUtility.TryParseHtmlString("#" + teamStrings[i, 7].Split(charsToRemove)[1], out tempTeam.stripes2Colour);
            ColorUtility.TryParseHtmlString("#" + teamStrings[i, 8].Split(charsToRemove)[1], out tempTeam.stripes1Colour);
            ColorUtility.TryParseHtmlString("#" + teamStrings[i, 9].Split(charsToRemove)[1], out tempTeam.shortsColour);
            ColorUtility.TryParseHtmlString("#" + teamStrings[i, 10].Split(charsToRemove)[1], out tempTeam.socksColour);
            ColorUtility.TryParseHtmlString("#" + teamStrings[i, 11].Split(charsToRemove)[1], out tempTeam.shoesColour);
            // Cost string for the leading rows; here it is "100" for all four.
            tempTeam.teamCost = teamStrings[i, 12].Split(charsToRemove)[1];
            // Uses Insert rather than Add because the list already holds rows 4 and up. For
            // example, starting from [r4, r5, …], i = 0 gives [r0, r4, …], i = 1 gives [r0, r1,
            // r4, …], and after i = 3 the list is [r0, r1, r2, r3, r4, …]. Each insert shifts
            // every later element by one place.
            teamList.Insert(i, tempTeam);
        }

        // ToArray copies the list into a new array, so later Add or Remove calls on teamList do
        // not change the length or order of teams.
        teams = teamList.ToArray();
    }
}
