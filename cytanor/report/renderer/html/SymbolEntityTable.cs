/*
 * Maps small integer codes to hexadecimal code point strings and renders a found entry as an HTML
 * numeric character reference. The static constructor builds the map once from a flat array.
 * GetEntity only reads the map afterwards and returns null for codes the table lacks.
 */
namespace cytanor.report.renderer.html;

public class SymbolEntityTable : java.lang.Object
	{
		[IKVM.Attributes.Signature("Ljava/util/HashMap<Ljava/lang/Integer;Ljava/lang/String;>;")]
		private static java.util.HashMap names;

		/// <summary>
		/// The array holds alternating pairs: an int key at each even index and its hex string at
		/// the following odd index. Several keys share a value, and codes that fall between
		/// entries, such as 39, have no pair.
		/// </summary>
		private static readonly object[] Entries =
		{
			32, "0020", 33, "270F", 34, "2702", 35, "2701", 36, "1F453",
			37, "1F514", 38, "1F4D6", 40, "260E", 41, "2706", 42, "2709",
			44, "1F4EA", 45, "1F4EB", 46, "1F4EC", 47, "1F4ED", 48, "1F4C1",
			49, "1F4C2", 50, "1F4C4", 54, "231B", 55, "2328", 58, "1F4BB",
			60, "1F4BE", 62, "2707", 63, "270D", 65, "270C", 66, "1F44C",
			67, "1F44D", 68, "1F44E", 69, "261C", 70, "261E", 71, "261D",
			72, "261F", 73, "270B", 74, "263A", 75, "1F610", 76, "2639",
			77, "1F4A3", 78, "2620", 79, "2690", 80, "1F6A9", 81, "2708",
			82, "263C", 83, "1F4A7", 84, "2744", 86, "271E", 88, "2720",
			89, "2721", 90, "262A", 91, "262F", 92, "0950", 93, "2638",
			94, "2648", 95, "2649", 96, "264A", 97, "264B", 98, "264C",
			99, "264D", 100, "264E", 101, "264F", 102, "2650", 103, "2651",
			104, "2652", 105, "2653", 106, "0026", 107, "0026", 108, "25CF",
			109, "274D", 110, "25A0", 111, "25A1", 113, "2751", 114, "2752",
			115, "2B27", 116, "29EB", 117, "25C6", 118, "2756", 119, "2B25",
			120, "2327", 121, "2353", 122, "2318", 123, "2740", 124, "273F",
			125, "275D", 126, "275E", 127, "25AF", 128, "24EA", 129, "2460",
			130, "2461", 131, "2462", 132, "2463", 133, "2464", 134, "2465",
			135, "2466", 136, "2467", 137, "2468", 138, "2469", 139, "24FF",
			140, "2776", 141, "2777", 142, "2778", 143, "2779", 144, "277A",
			145, "277B", 146, "277C", 147, "277D", 148, "277E", 149, "277F",
			158, "00B7", 159, "2022", 160, "25AA", 161, "25CB", 162, "2B55",
			164, "25C9", 165, "25CE", 167, "25AA", 168, "25FB", 170, "2726",
			171, "2605", 172, "2736", 173, "2734", 174, "2739", 175, "2735",
			177, "2316", 178, "27E1", 179, "2311", 181, "272A", 182, "2730",
			183, "1F550", 184, "1F551", 185, "1F552", 186, "1F553", 187, "1F554",
			188, "1F555", 189, "1F556", 190, "1F557", 191, "1F558", 192, "1F559",
			193, "1F55A", 194, "1F55B", 213, "232B", 214, "2326", 216, "27A2",
			220, "27B2", 232, "2794", 239, "21E6", 240, "21E8", 241, "21E7",
			242, "21E9", 243, "2B04", 244, "21F3", 245, "2B00", 246, "2B01",
			247, "2B03", 248, "2B02", 249, "25AD", 250, "25AB", 251, "2717",
			252, "2713", 253, "2612", 254, "2611"
		};

		static SymbolEntityTable()
		{
			names = new java.util.HashMap();
			// Stepping by two with the i + 1 bound reads whole pairs only, so a stray last element
			// would be skipped rather than read past the end. Keys are boxed as Integer, so
			// lookups match by numeric value.
			for (int i = 0; i + 1 < Entries.Length; i += 2)
			{
				names.put(java.lang.Integer.valueOf((int)Entries[i]), (string)Entries[i + 1]);
			}
		}

		/// <summary>
		/// The body is empty. Calling it runs the static constructor if it has not yet run, so the
		/// map can be built at a point the caller chooses rather than on the first lookup.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void EnsureInitialized()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 97, 98, 114, 100, 159, 7
		})]
		public static string GetEntity(java.lang.Integer unicode)
		{
			string text = (string)cytanor.report.renderer.html.SymbolEntityTable.names.get(unicode);
			bool flag = text != null;
			if (flag)
			{
				// For example code 252 gives "&#x2713;". A missing code returns null, which the
				// caller must handle.
				text = "&#x" + text + ";";
			}
			return text;
		}
}
