/*
 * Timed phoneme entry holding a phoneme number with start and end times in seconds, plus a fixed
 * table that folds the 43 phoneme numbers into a smaller set of groups.
 */
using UnityEngine;

[System.Serializable]
public class MAUPhoneme 
{
    public byte phonemeNumber = 0;
    public float initSeconds = 0;
    public float endSeconds = 0;

    //---Constructors----
    #region Constructors
    public MAUPhoneme() { }
    public MAUPhoneme(byte p, float i, float e) { Set(p,i,e); }
    #endregion

    /// <summary>
    /// Indexed by phonemeNumber, with values from 0 to 8; 40, 41 and 42 all map to 0. Example:
    /// phoneme 12 gives 4. Numbers above 42 fall outside the table and throw.
    /// </summary>
    private static int[] SimplifiedPhoneme = new int[43] {
      /*          0      1       2       3       4       5       6       7       8       9 */
      /*  0 */       2,     1,      1,      1,      1,      1,      1,      1,      1,      1,
      /* 10 */       3,     3,      4,      4,      4,      1,      8,      8,      8,      8,
      /* 20 */       6,     5,      6,      5,      6,      7,      7,      7,      4,      4,
      /* 30 */       4,     1,      6,      7,      8,      2,      6,      7,      2,      8,
      /* 40 */       0,     0,      0
    };
    
    public void Set(byte p, float i, float e)
    {
        phonemeNumber = p; initSeconds = i; endSeconds = e;
    }
    
    public int GetSimplifiedPhonemeNumber()
    {
        return SimplifiedPhoneme[(int)phonemeNumber];
    }
}
