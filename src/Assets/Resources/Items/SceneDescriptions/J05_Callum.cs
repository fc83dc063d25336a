/*
 * Holds the handlers for the Callum conversation, one per level, choice and row; most are empty.
 * The level 1 entry hides option 4 until level 3 choice 2 and level 1 choice 4 have each been
 * picked, and hides option 5 until "Cart_LeatherStripes" has been activated. Several handlers skip
 * trailing rows once their option's count exceeds 1, so repeat picks play a shorter reply. Level 2
 * choice 1 sets "J05_CallumSaidKegsRow", which the kegs-on-ground handler in J05 reads.
 */
using UnityEngine;

public class J05_Callum : MonoBehaviour {
    #region Conv_J05_Callum
    public void Conv_J05_Callum() {
    }

    public void Conv_J05_Callum_OnOpen() {
    }
    #endregion

    #region Conv_J05_Callum_Lv1
    public void Conv_J05_Callum_Lv1() {
	
        // The arguments follow (level, choice), as in the calls below. Option 4 stays only when
        // both counts are nonzero: if either choice has never been picked, it is removed.
        if (MAUSL.Conv_Option_GetChosenTimes("J05_Callum", 3, 2) == 0
			|| MAUSL.Conv_Option_GetChosenTimes("J05_Callum", 1, 4) == 0) {
			MAUSL.Conv_RemoveOption("4");
		}
		if (MAUSL.GetActivatedTimes("Cart_LeatherStripes") == 0) {
			MAUSL.Conv_RemoveOption("5");
		}
    }

    public void Conv_J05_Callum_Lv1_Enable_2() {
        // After level 1 has been chosen once, rows 2 and 4 of the greeting are skipped, so a
        // return visit skips them.
        if (MAUSL.Conv_Level_GetChosenTimes("J05_Callum", 1) > 0) {
			MAUSL.SkipDialogPhrase(new int[] {
				2, 
				4
			});
		}
    }

    public void Conv_J05_Callum_Lv1_Enable_4() {
    }
    #endregion
	
    public void Conv_J05_Callum_Lv1_Ch1_1() {
    }

    public void Conv_J05_Callum_Lv1_Ch1_2() {
    }
	
	
	#region Conv_J05_Callum_Lv1_Ch2
	public void Conv_J05_Callum_Lv1_Ch2_1() {
	}
	
	public void Conv_J05_Callum_Lv1_Ch2_2() {
	}
	
	public void Conv_J05_Callum_Lv1_Ch2_4() {
	}
	
	public void Conv_J05_Callum_Lv1_Ch2_6() {
	}
	
	public void Conv_J05_Callum_Lv1_Ch2_8() {
	}
	#endregion
	
	#region Conv_J05_Callum_Lv1_Ch3
	public void Conv_J05_Callum_Lv1_Ch3_1() {
	}
	
	public void Conv_J05_Callum_Lv1_Ch3_2() {
	}
	
	public void Conv_J05_Callum_Lv1_Ch3_4() {
	}
	
	public void Conv_J05_Callum_Lv1_Ch3_6() {
	}
	
	public void Conv_J05_Callum_Lv1_Ch3_8() {
	}
	#endregion
	
	#region Conv_J05_Callum_Lv1_Ch4
	public void Conv_J05_Callum_Lv1_Ch4_1() {
	}
	
	public void Conv_J05_Callum_Lv1_Ch4_2() {
	}
	
	public void Conv_J05_Callum_Lv1_Ch4_4() {
	}
	
	public void Conv_J05_Callum_Lv1_Ch4_6() {
	}
	
	public void Conv_J05_Callum_Lv1_Ch4_8() {
	}
	
	public void Conv_J05_Callum_Lv1_Ch4_10() {
	}
	#endregion
	
	#region Conv_J05_Callum_Lv1_Ch5
	public void Conv_J05_Callum_Lv1_Ch5_1() {
	}
	
	public void Conv_J05_Callum_Lv1_Ch5_2() {
		
		// Rows 8 to 12 play on the first pick and are skipped once level 1 choice 5 has a count
		// above 1.
		if (MAUSL.Conv_Option_GetChosenTimes("J05_Callum", 1, 5) > 1) {
	  		MAUSL.SkipDialogPhrase(new int[] {8, 10, 12});
		}
	}
	
	public void Conv_J05_Callum_Lv1_Ch5_4() {
	}
	
	public void Conv_J05_Callum_Lv1_Ch5_6() {
	}
	
	public void Conv_J05_Callum_Lv1_Ch5_8() {
	}
	
	public void Conv_J05_Callum_Lv1_Ch5_10() {
	}

	public void Conv_J05_Callum_Lv1_Ch5_12() {
	}
	#endregion

	#region Conv_J05_Callum_Lv2
	public void Conv_J05_Callum_Lv2() {
	}
	#endregion
	
	#region Conv_J05_Callum_Lv2_Ch1
	public void Conv_J05_Callum_Lv2_Ch1_1() {
	}
	
	public void Conv_J05_Callum_Lv2_Ch1_2() {	
	}
	
	public void Conv_J05_Callum_Lv2_Ch1_4() {
		
		// Set as soon as this row runs, even on a repeat pick, so the kegs-on-ground hotspot
		// switches from row 2 to row 4.
		MAUSL.SetIncident("J05_CallumSaidKegsRow", "Said");
		
		if (MAUSL.Conv_Option_GetChosenTimes("J05_Callum", 2, 1) > 1) {
	  		// Rows 10 and 12 are skipped only when level 2 choice 1 has a count above 1.
	  		MAUSL.SkipDialogPhrase(new int[] {10, 12});
		}
	}
	
	public void Conv_J05_Callum_Lv2_Ch1_6() {
	}
	
	public void Conv_J05_Callum_Lv2_Ch1_8() {
	}
	
	public void Conv_J05_Callum_Lv2_Ch1_10() {
	}
	
	public void Conv_J05_Callum_Lv2_Ch1_12() {
	}
	#endregion
	
	#region Conv_J05_Callum_Lv2_Ch2
	public void Conv_J05_Callum_Lv2_Ch2_1() {
	}
	
	public void Conv_J05_Callum_Lv2_Ch2_2() {	
	}
	
	public void Conv_J05_Callum_Lv2_Ch2_4() {
		// The same repeat rule trims rows 8 to 14 of level 2 choice 2.
		if (MAUSL.Conv_Option_GetChosenTimes("J05_Callum", 2, 2) > 1) {
	  		MAUSL.SkipDialogPhrase(new int[] {8, 10, 12, 14});
		}
	}
	
	public void Conv_J05_Callum_Lv2_Ch2_6() {
	}
	
	public void Conv_J05_Callum_Lv2_Ch2_8() {
	}
	
	public void Conv_J05_Callum_Lv2_Ch2_10() {
	}
	
	public void Conv_J05_Callum_Lv2_Ch2_12() {
	}
	
	public void Conv_J05_Callum_Lv2_Ch2_14() {
	}
	#endregion

	#region Conv_J05_Callum_Lv3
	public void Conv_J05_Callum_Lv3() {
	}
	#endregion

	
	#region Conv_J05_Callum_Lv3_Ch1
	public void Conv_J05_Callum_Lv3_Ch1_1() {
	}
	
	public void Conv_J05_Callum_Lv3_Ch1_2() {
		// Level 3 choice 1 drops rows 8 and 10 once its count exceeds 1.
		if (MAUSL.Conv_Option_GetChosenTimes("J05_Callum", 3, 1) > 1) {
	  		MAUSL.SkipDialogPhrase(new int[] {8, 10});
		}
	}
	
	public void Conv_J05_Callum_Lv3_Ch1_4() {
	}
		
	public void Conv_J05_Callum_Lv3_Ch1_6() {
	}
	
	public void Conv_J05_Callum_Lv3_Ch1_8() {
	}
	
	public void Conv_J05_Callum_Lv3_Ch1_10() {
	}
	#endregion
	
	#region Conv_J05_Callum_Lv3_Ch2
	public void Conv_J05_Callum_Lv3_Ch2_1() {
	}
	
	public void Conv_J05_Callum_Lv3_Ch2_2() {
	}
	
	public void Conv_J05_Callum_Lv3_Ch2_4() {
	}
		
	public void Conv_J05_Callum_Lv3_Ch2_6() {
	}
	
	public void Conv_J05_Callum_Lv3_Ch2_8() {
	}
	#endregion
	
	#region Conv_J05_Callum_Lv3_Ch3
	public void Conv_J05_Callum_Lv3_Ch3_1() {
	}
	
	public void Conv_J05_Callum_Lv3_Ch3_2() {
	}
	
	public void Conv_J05_Callum_Lv3_Ch3_6() {
	}
	
	public void Conv_J05_Callum_Lv3_Ch3_10() {
	}
	#endregion
}
