/*
 * Runs a small line-based script language whose lines can call game actions, hold variables and
 * timers, branch with IF/ELSE/ENDIF blocks, repeat WHILE blocks across frames and schedule code
 * for later. ExecuteScript splits the text into lines and hands each to ParseCodeLine.
 * ParseCodeLine tracks the IF stack, captures WHILE bodies and passes runnable lines to DoFunc.
 * DoFunc finds the call with IdentifyToken, evaluates the arguments recursively and dispatches on
 * the upper-cased name, returning every result as a string. Update advances timers, fires delayed
 * code when its countdown ends or its awaited video finishes, and steps filled loops. The caller
 * object and the IF stack are shared fields, so each ExecuteScript call, including those Update
 * starts, replaces them. ExecuteInternalScript separately invokes a public parameterless method by
 * reflection on a component of the object named "Scene".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Random = UnityEngine.Random;

public class MAUScriptEngine : MonoBehaviour
{
    /// <summary>
    /// One scheduled script, run by Update once fTime drops to zero or below, with the caller that
    /// was current when DELAY_CODE queued it.
    /// </summary>
    class DelayedCode
    {
        /// <summary>
        /// Seconds left before the code runs; it is held at float.MaxValue while the entry waits
        /// for a video.
        /// </summary>
        public float fTime;
        public string strCode = string.Empty;
        public object caller;
        /// <summary>
        /// Name of the video whose end makes OnVideoEnds zero fTime; it stays empty for purely
        /// timed entries.
        /// </summary>
        public string waitForVideo = string.Empty;
    }

    /// <summary>
    /// State of one open IF block. It is a struct, so a value read with Peek is a copy, and
    /// changing a level means popping it and pushing it back.
    /// </summary>
    struct IFLevel
    {
        public bool bInsideIF;
        public bool bInsideELSE;
        public bool bIFResult;
        /// <summary>
        /// Set when this block sits inside an inactive branch, so neither its IF nor its ELSE lines
        /// run and nested IFs skip evaluation as well.
        /// </summary>
        public bool bSkip;
    }

    /// <summary>
    /// Only the first instance to wake is stored here, and that instance is kept across scene
    /// loads.
    /// </summary>
    private static MAUScriptEngine instance;

    public static bool isLoaded => instance != null;

    public static MAUScriptEngine Instance => instance;

    /// <summary>
    /// Script variables set by SETVAR, all stored as strings and keyed by the exact, case-sensitive
    /// argument text.
    /// </summary>
    private Dictionary<string, string> vVariablesDictionary = new Dictionary<string, string>();
    /// <summary>
    /// Named stopwatches in seconds, created at zero by ADDTIMER and advanced by Update every
    /// frame.
    /// </summary>
    private Dictionary<string, float> vTimersDictionary = new Dictionary<string, float>();

    /// <summary>
    /// Functions whose arguments are kept as raw text, so their conditions, branches or delayed
    /// code are evaluated only when the handler chooses to.
    /// </summary>
    private string[] DO_NOT_PROCESS = new string[] { "IF", "IFOR", "IFAND", "DELAY_CODE", "WHILE" };
    /// <summary>
    /// Pending DELAY_CODE entries in the order they were queued.
    /// </summary>
    private List<DelayedCode> m_vDelayedCode = new List<DelayedCode>();
    /// <summary>
    /// Open IF blocks of the script currently running. ExecuteScript clears it, so blocks never
    /// span two calls.
    /// </summary>
    private Stack<IFLevel> m_vIfLevels = new Stack<IFLevel>();
    /// <summary>
    /// WHILE loops. The last one receives body lines until ENDWHILE, and filled loops are stepped
    /// once per frame in Update.
    /// </summary>
    private List<MAUScriptCodeLoop> m_vLoops = new List<MAUScriptCodeLoop>();

    /// <summary>
    /// Set by EXIT to stop the remaining lines of the running ExecuteScript call. It is reset at
    /// the start of each call.
    /// </summary>
    private bool m_bBreakCode;
    private bool m_bLogEnabled;
    /// <summary>
    /// When true, both ExecuteScript and ExecuteInternalScript return false at once without running
    /// anything.
    /// </summary>
    public bool AvoidExecuteScript;

    /// <summary>
    /// Source object used to resolve this.hotspot, this.row.* and similar placeholders, and to
    /// decide whether WAITFORSECONDS acts. Every ExecuteScript call overwrites it.
    /// </summary>
    private object m_Caller;

    void Awake()
    {
        // A later instance leaves the static reference unchanged and is not used by the static
        // accessors.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
    }

    void Start()
    {
        // Delayed code waiting for a video is released only through this listener, so code queued
        // with a video name stays pending until a matching end event arrives.
        MAUMessaging.AddListener(GameEvent.VideoStateChange, OnVideoEnds, false);
    }

    void OnDestroy()
    {
        MAUMessaging.RemoveListener(GameEvent.VideoStateChange, OnVideoEnds);
    }

    void Update()
    {
        if (vTimersDictionary.Count > 0)
        {
            // The loop works on a copy of the keys, so writing values back cannot disturb an
            // enumeration over the live key collection.
            foreach (var _key in new List<string>(vTimersDictionary.Keys))
            {
                // A timer at float.MaxValue is held there and does not advance.
                if (vTimersDictionary[_key] < float.MaxValue)
                {
                    vTimersDictionary[_key] += Time.deltaTime;
                }
            }
        }

        if (m_vDelayedCode.Count > 0)
        {
            // Finished entries are collected and removed after the pass, so removal does not shift
            // indices during the loop. Entries queued by the code run here are appended and,
            // because Count is re-read, are counted down in the same pass; a DELAY_CODE with zero
            // seconds fires this frame.
            List<DelayedCode> executed = new List<DelayedCode>();
            for (int i = 0; i < m_vDelayedCode.Count; i++)
            {
                // For an entry waiting on a video, fTime is float.MaxValue, and subtracting a
                // frame time such as 0.016 leaves it unchanged at float precision. The entry
                // therefore never fires on time alone.
                m_vDelayedCode[i].fTime -= Time.deltaTime;
                if (m_vDelayedCode[i].fTime <= 0)
                {
                    // ExecuteScript replaces m_Caller and clears the IF stack. The stored caller
                    // is passed back in so placeholders resolve against the object that queued the
                    // code.
                    ExecuteScript(m_vDelayedCode[i].strCode, m_vDelayedCode[i].caller);
                    executed.Add(m_vDelayedCode[i]);
                }
            }

            for (int i = 0; i < executed.Count; i++)
            {
                m_vDelayedCode.Remove(executed[i]);
            }
        }

        if (m_vLoops.Count > 0)
        {
            for (int loopCounter = 0; loopCounter < m_vLoops.Count; loopCounter++)
            {
                MAUScriptCodeLoop loop = m_vLoops[loopCounter];
                if (loop.Filled)
                {
                    // The condition text goes through DoFunc and must come back as True or False
                    // in any letter case. bool.Parse throws on anything else, including the empty
                    // string DoFunc returns after a script error, and no handler here catches
                    // that.
                    bool condition = bool.Parse(DoFunc(loop.Condition));
                    // Equivalent to condition XOR NegativeCondition: the body repeats while the
                    // condition matches the loop's polarity, and the loop is disposed the first
                    // frame it does not.
                    if ((!loop.NegativeCondition && condition) || (loop.NegativeCondition && !condition))
                    {
                        loop.Do();
                    }
                    else
                    {
                        loop.Dispose();
                    }
                }
            }

            // Loops are removed only after every loop has been stepped, so indices stay valid
            // during the pass.
            m_vLoops.RemoveAll(loop => loop.Finished);
        }
    }

    /// <summary>
    /// Runs script text line by line with _caller as the placeholder source. It returns false when
    /// execution is disabled or the text is null or empty.
    /// </summary>
    public bool ExecuteScript(string _strCode, object _caller = null)
    {
        if (AvoidExecuteScript)
        {
            return false;
        }

        if (string.IsNullOrEmpty(_strCode)) return false;
        m_Caller = _caller;
        // Any IF left open by an earlier script, for example one missing its ENDIF, is discarded
        // here.
        m_vIfLevels.Clear();
        m_bBreakCode = false;
        if (m_bLogEnabled) Debug.Log("[MAUScriptEngine] Execute code: " + _strCode);
        // Only '\n' separates lines, and Trim then removes a trailing '\r' from Windows line
        // endings along with other surrounding whitespace.
        string[] lines = _strCode.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            ParseCodeLine(lines[i].Trim());
            if (m_bBreakCode) break;
        }

        // String.Split always yields at least one element, so any non-empty text returns true,
        // whatever the lines did.
        return lines.Length > 0;
    }

    private void ParseCodeLine(string _strCode)
    {
        // Loop capture is checked before semicolon truncation and comment skipping, so body lines
        // are stored exactly as trimmed, including comments and IF lines.
        if (m_vLoops.Count > 0)
        {
            MAUScriptCodeLoop loop = m_vLoops[m_vLoops.Count - 1];

            bool doingLoop = loop != null && !loop.Filled;

            // The line must be exactly ENDWHILE in any case. "ENDWHILE;" does not match and would
            // be captured into the body.
            if (_strCode.ToUpper().Equals("ENDWHILE"))
            {
                loop.EndFill();
                return;
            }
            else if (doingLoop)
            {
                loop.Fill(_strCode);
                return;
            }
        }

        // Keeps only the text before the first ';'. For example, "SETVAR(a,1); note" becomes
        // "SETVAR(a,1)". A ';' inside an argument cuts the call short as well.
        string leftCode = string.Empty;
        for (int i = 0; i < _strCode.Length; i++)
        {
            if (_strCode[i] == ';') break;
            leftCode += _strCode[i];
        }

        // A comment line is recognised only when "//" comes first after trimming and truncation.
        if (leftCode.StartsWith("//")) return;

        // With no open IF, a default level (all false) stands in. It is only read when hasIfs is
        // true.
        IFLevel currentIFLevel;
        bool hasIfs = false;
        if (m_vIfLevels.Count > 0)
        {
            currentIFLevel = m_vIfLevels.Peek();
            hasIfs = true;
        }
        else
        {
            currentIFLevel = new IFLevel();
        }

        // This test must come before the "IF " test, because "IF NOT x" also starts with "IF ".
        if (leftCode.ToUpper().StartsWith("IF NOT "))
        {
            IFLevel newIFLevel = new IFLevel();
            newIFLevel.bInsideIF = true;
            newIFLevel.bInsideELSE = false;
            // The condition is evaluated only when this IF is reachable: either no IF is open, or
            // the enclosing level is not skipped and is in its taken branch (IF with a true
            // result, or ELSE with a false one). Otherwise the new level is marked skipped without
            // calling DoFunc.
            if (!hasIfs || (hasIfs && !currentIFLevel.bSkip && ((currentIFLevel.bInsideIF && currentIFLevel.bIFResult) || (currentIFLevel.bInsideELSE && !currentIFLevel.bIFResult))))
            {
                try
                {
                    // The whole line is passed in. IdentifyToken picks the first name directly
                    // followed by '(', so "IF NOT HASVAR(x)" evaluates HASVAR(x) and the result is
                    // negated here.
                    newIFLevel.bIFResult = !bool.Parse(DoFunc(leftCode));
                }
                catch (Exception ex)
                {
                    // After a failed parse, bIFResult stays false. With IF NOT the level is still
                    // pushed as false, so its IF branch is skipped and its ELSE branch runs. A
                    // line with no call, such as "IF TRUE", returns its own text from DoFunc and
                    // fails this way.
                    Debug.LogError("[MAUScriptEngine] CRITICAL ERROR! - Check the following IF: " + leftCode + " -> Error given is: " + ex.Message);
                }
            }
            else
            {
                // A skipped level is still pushed, so the matching ELSE and ENDIF pair with it and
                // the stack stays balanced.
                newIFLevel.bSkip = true;
            }

            m_vIfLevels.Push(newIFLevel);
        }
        else if (leftCode.ToUpper().StartsWith("IF "))
        {
            IFLevel newIFLevel = new IFLevel();
            newIFLevel.bInsideIF = true;
            newIFLevel.bInsideELSE = false;
            if (!hasIfs || (hasIfs && !currentIFLevel.bSkip && ((currentIFLevel.bInsideIF && currentIFLevel.bIFResult) || (currentIFLevel.bInsideELSE && !currentIFLevel.bIFResult))))
            {
                try
                {
                    newIFLevel.bIFResult = bool.Parse(DoFunc(leftCode));
                }
                catch (Exception ex)
                {
                    Debug.LogError("[MAUScriptEngine] CRITICAL ERROR! - Check the following IF: " + leftCode + " -> Error given is: " + ex.Message);
                }
            }
            else
            {
                newIFLevel.bSkip = true;
            }

            m_vIfLevels.Push(newIFLevel);
        }
        else if (leftCode.ToUpper().StartsWith("ELSE"))
        {
            // An ELSE with no open IF is ignored silently. Under a skipped level the ELSE changes
            // nothing, so its lines stay skipped.
            if (hasIfs && !currentIFLevel.bSkip)
            {
                // Pop and push are needed because currentIFLevel is only a copy of the stack top.
                IFLevel newIFLevel = m_vIfLevels.Pop();
                newIFLevel.bInsideIF = false;
                newIFLevel.bInsideELSE = true;
                // The ELSE branch is skipped exactly when the IF condition held. For example, IF
                // ISEQUAL(1,1) gives bIFResult true, so lines after ELSE get bSkip true.
                if (currentIFLevel.bIFResult)
                {
                    newIFLevel.bSkip = true;
                }
                else
                {
                    newIFLevel.bSkip = false;
                }

                m_vIfLevels.Push(newIFLevel);
            }
        }
        else if (leftCode.ToUpper().StartsWith("ENDIF"))
        {
            // Closes the innermost block. An IF left unclosed is dropped when the next
            // ExecuteScript clears the stack.
            if (m_vIfLevels.Count > 0)
            {
                m_vIfLevels.Pop();
            }
            else
            {
                Debug.LogError("[MAUScriptEngine] CRITICAL ERROR! - ENDIF called WITHOUT IF!!");
            }
        }
        else
        {
            bool bSkipLine = false;
            if (hasIfs)
            {
                // A plain line runs when the level is not skipped and either is in its IF branch
                // with a true result, or has moved to ELSE with a false result.
                if ((!currentIFLevel.bSkip && currentIFLevel.bInsideIF && currentIFLevel.bIFResult) || (!currentIFLevel.bSkip && !currentIFLevel.bInsideIF && !currentIFLevel.bIFResult))
                {
                    bSkipLine = false;
                }
                else
                {
                    bSkipLine = true;
                }
            }

            // A reachable WHILE only registers a new loop. Setting bSkipLine keeps the WHILE text
            // out of DoFunc, whose switch has no WHILE case. Following lines are captured as the
            // body until ENDWHILE.
            if (!bSkipLine && leftCode.ToUpper().StartsWith("WHILE"))
            {
                MAUScriptCodeLoop newLoop = new MAUScriptCodeLoop(MAULoopType.WHILE, leftCode);
                m_vLoops.Add(newLoop);
                bSkipLine = true;
            }

            if (!bSkipLine) DoFunc(leftCode);
        }
    }

    /// <summary>
    /// Evaluates one expression and returns its result as text. Calls return handler results, with
    /// booleans as "True"/"False" or "TRUE"/"FALSE". Text that contains no call is returned
    /// unchanged as a literal.
    /// </summary>
    private string DoFunc(string _strCode)
    {
        MAUScriptCodeToken token = IdentifyToken(_strCode);
        if (token != null)
        {
            string funcName = token.TokenName;
            string strParams = token.TokenValue;

            // TokenValue keeps the outer parentheses, and one is stripped from each end. For
            // example, "(2,SETVAR(a,1))" becomes "2,SETVAR(a,1)".
            if (strParams.StartsWith("(")) strParams = strParams.Substring(1);
            if (strParams.EndsWith(")")) strParams = strParams.Substring(0, strParams.Length - 1);

            try
            {
                if (Debug.isDebugBuild && m_bLogEnabled) Debug.Log("[MAUScriptEngine] ParseFunc: " + funcName + "(" + strParams + ")");
                List<string> vParams = new List<string>();
                // Splits on commas at bracket depth zero only, so nested calls stay whole:
                // "2,SETVAR(a,1)" gives "2" and "SETVAR(a,1)". Quotes are not tracked, so a comma
                // inside quoted text still splits.
                int inBracket = 0;
                string param = string.Empty;
                char c;
                for (int i = 0; i < strParams.Length; i++)
                {
                    c = strParams[i];
                    if (c == '(')
                    {
                        inBracket++;
                    }
                    else if (c == ')')
                    {
                        inBracket--;
                    }

                    // A comma is not a separator while the current piece is empty, so it becomes
                    // part of the next argument. For example, "a,,b" gives "a" and ",b".
                    if (c == ',' && inBracket == 0 && !string.IsNullOrEmpty(param))
                    {
                        vParams.Add(param);
                        param = string.Empty;
                    }
                    else
                    {
                        param += c;
                    }
                }

                if (!string.IsNullOrEmpty(param))
                {
                    vParams.Add(param);
                }

                // False for the functions in DO_NOT_PROCESS, which then get neither placeholder
                // substitution nor recursive evaluation of their arguments.
                bool hachedParams = true;
                foreach (string doNotProcess in DO_NOT_PROCESS)
                {
                    if (funcName.ToUpper().Equals(doNotProcess))
                    {
                        hachedParams = false;
                        break;
                    }
                }

                for (int i = 0; i < vParams.Count; i++)
                {
                    // Placeholders are matched before trimming and are case-sensitive, so
                    // "this.hotspot" matches only when written with no space after the preceding
                    // comma.
                    if (hachedParams && m_Caller != null)
                    {
                        if (m_bLogEnabled) Debug.Log("m_Caller is " + m_Caller.GetType());
                        if (vParams[i].Equals("this.hotspot") && m_Caller is MAUHotspot && !((MAUHotspot) m_Caller).IsSubHotspot)
                        {
                            vParams[i] = ((MAUHotspot) m_Caller).FullName;
                        }
                        else if (vParams[i].Equals("this.subhotspot") && m_Caller is MAUHotspot && ((MAUHotspot) m_Caller).IsSubHotspot)
                        {
                            vParams[i] = ((MAUHotspot) m_Caller).FullName;
                        }
                        else if (vParams[i].Equals("this.hotspot") && m_Caller is MAUDialogManager)
                        {
                            MAUScriptRow row = MAUDialogManager.Instance.GetCurrentRow();
                            // The "_Item" suffix is added only when the current row's screen name
                            // contains "00".
                            vParams[i] = row.Hotspot + (!row.Screen.Contains("00") ? string.Empty : "_Item");
                        }
                        else if (vParams[i].Equals("this.subhotspot") && m_Caller is MAUDialogManager)
                        {
                            MAUScriptRow row = MAUDialogManager.Instance.GetCurrentRow();
                            vParams[i] = row.Hotspot + "_" + row.SubHotspot + (!row.Screen.Contains("00") ? string.Empty : "_Item");
                        }
                        else if (vParams[i].Equals("this.row.key") && m_Caller is MAUScriptRow)
                        {
                            vParams[i] = ((MAUScriptRow) m_Caller).Key;
                        }
                        else if (vParams[i].Equals("this.row.phraseid") && m_Caller is MAUScriptRow)
                        {
                            vParams[i] = ((MAUScriptRow) m_Caller).PharseID.ToString();
                        }
                        else if (vParams[i].Equals("this.row.screen") && m_Caller is MAUScriptRow)
                        {
                            vParams[i] = ((MAUScriptRow) m_Caller).Screen;
                        }
                        else if (vParams[i].Equals("this.row.hotspot") && m_Caller is MAUScriptRow)
                        {
                            vParams[i] = ((MAUScriptRow) m_Caller).Hotspot;
                        }
                        else if (vParams[i].Equals("this.row.subhotspot") && m_Caller is MAUScriptRow)
                        {
                            vParams[i] = ((MAUScriptRow) m_Caller).Hotspot + "_" + ((MAUScriptRow) m_Caller).SubHotspot;
                        }
                    }

                    // Every double quote is stripped from every argument, evaluated or not, so
                    // quotes cannot be passed through to a handler or to delayed code.
                    vParams[i] = vParams[i].Replace("\"", string.Empty);
                    vParams[i] = vParams[i].Trim();

                    // Each argument is evaluated in turn, and a literal returns unchanged. For
                    // example, SUM(GETVAR(x),1) with x set to "4" yields "5".
                    if (hachedParams) vParams[i] = DoFunc(vParams[i]);
                    if (Debug.isDebugBuild && m_bLogEnabled) Debug.Log("[MAUScriptEngine]   " + funcName + " -> Param[" + i + "]:" + vParams[i]);
                }

                // Function names are matched case-insensitively, while arguments keep the case
                // they were written in.
                switch (funcName.ToUpper())
                {
                    case "EXIT":
                        // Only sets the flag, so the rest of the current line finishes and
                        // ExecuteScript stops before the next line.
                        m_bBreakCode = true;
                        return string.Empty;
                    case "IF":
                        if (vParams.Count > 1)
                        {
                            // One-line conditional. Only the condition is evaluated, and the
                            // chosen branch is returned as raw text. For example,
                            // IF(ISEQUAL(GETVAR(a),1),yes,no) returns "yes" or "no".
                            if (DoFunc(vParams[0]).ToUpper().CompareTo("TRUE") == 0)
                            {
                                return vParams[1];
                            }
                            else
                            {
                                return vParams[2];
                            }
                        }
                        else
                        {
                            Debug.LogError("[MAUScriptEngine] IF() doesn't exist. Use IF <func> to make a condition or IF(<value_to_check>,<if_true>,<if_false>); for one line.");
                            return string.Empty;
                        }
                    case "IFOR":
                        // The || and && operators short-circuit, so the second condition is
                        // evaluated only when it can change the result.
                        if (DoFunc(vParams[0]).ToUpper().Equals("TRUE") || DoFunc(vParams[1]).ToUpper().Equals("TRUE"))
                        {
                            return vParams[2];
                        }
                        else
                        {
                            return vParams[3];
                        }
                    case "IFAND":
                        if (DoFunc(vParams[0]).ToUpper().Equals("TRUE") && DoFunc(vParams[1]).ToUpper().Equals("TRUE"))
                        {
                            return vParams[2];
                        }
                        else
                        {
                            return vParams[3];
                        }
                    case "SUM":
                        int sumA = Int32.Parse(vParams[0]);
                        int sumB = Int32.Parse(vParams[1]);
                        return (sumA + sumB).ToString();
                    case "SUBSTRACT":
                        int subA = Int32.Parse(vParams[0]);
                        int subB = Int32.Parse(vParams[1]);
                        return (subA - subB).ToString();
                    case "ISGREATER":
                        int isGreaterA = Int32.Parse(vParams[0]);
                        int isGreaterB = Int32.Parse(vParams[1]);
                        return (isGreaterA > isGreaterB).ToString();
                    case "ISLOWER":
                        int isLowerA = Int32.Parse(vParams[0]);
                        int isLowerB = Int32.Parse(vParams[1]);
                        return (isLowerA < isLowerB).ToString();
                    case "ISEQUAL":
                        int isEqualA, isEqualB;
                        // Numeric comparison when both arguments parse as integers, so "01" equals
                        // "1". Otherwise the comparison is exact and case-sensitive, so "abc" does
                        // not equal "ABC".
                        if (Int32.TryParse(vParams[0], out isEqualA) && Int32.TryParse(vParams[1], out isEqualB))
                        {
                            return (isEqualA == isEqualB).ToString();
                        }
                        else
                        {
                            return vParams[0].Equals(vParams[1]).ToString();
                        }
                    case "ISNULL":
                        // True for the text NULL in any case, which is what GETVAR returns for a
                        // missing variable.
                        if (vParams[0].ToUpper().CompareTo("NULL") == 0)
                        {
                            return "TRUE";
                        }
                        else
                        {
                            return "FALSE";
                        }
                    case "COMPARESTRINGS":
                        // The comparison ignores letter case on both sides.
                        if (vParams[0].ToUpper().CompareTo(vParams[1].ToUpper()) == 0)
                        {
                            return "TRUE";
                        }
                        else
                        {
                            return "FALSE";
                        }
                    case "GETACTIVATEDTIMES":
                        return MAUSL.GetActivatedTimes(vParams[0]).ToString();
                    case "ITEM_GETUSEDTIMESWITH":
                        bool isExtended = false;
                        // A third argument that does not parse as a boolean leaves isExtended
                        // false.
                        if (vParams.Count > 2)
                        {
                            Boolean.TryParse(vParams[2], out isExtended);
                        }

                        return MAUSL.Item_GetUsedTimesWith(vParams[0], vParams[1], isExtended).ToString();
                    case "CONV_OPTION_GETCHOSENTIMES":
                        if (vParams.Count != 3)
                        {
                            Debug.LogError("[MAUScriptEngine] CONV_OPTION_GETCHOSENTIMES must be used with 3 parameters");
                            return "0";
                        }

                        return MAUSL.Conv_Option_GetChosenTimes(vParams[0], Int32.Parse(vParams[1]), Int32.Parse(vParams[2])).ToString();
                    case "CONV_LEVEL_GETCHOSENTIMES":
                        if (vParams.Count != 2)
                        {
                            Debug.LogError("[MAUScriptEngine] CONV_LEVEL_GETCHOSENTIMES must be used with 2 parameters");
                            return "0";
                        }

                        return MAUSL.Conv_Level_GetChosenTimes(vParams[0], Int32.Parse(vParams[1])).ToString();
                    case "CONV_GETACTIVATEDTIMES":
                        if (vParams.Count != 1)
                        {
                            Debug.LogError("[MAUScriptEngine] CONV_GETACTIVATEDTIMES must be used with 1 parameter");
                            return "0";
                        }

                        return MAUSL.Conv_GetActivatedTimes(vParams[0]).ToString();
                    case "SETVAR":
                        // Creates the variable or overwrites it, storing the already-evaluated
                        // second argument as text.
                        if (!vVariablesDictionary.ContainsKey(vParams[0]))
                        {
                            vVariablesDictionary.Add(vParams[0], vParams[1]);
                        }
                        else
                        {
                            vVariablesDictionary[vParams[0]] = vParams[1];
                        }

                        return string.Empty;
                    case "GETVAR":
                        if (vVariablesDictionary.ContainsKey(vParams[0]))
                        {
                            return vVariablesDictionary[vParams[0]];
                        }
                        else
                        {
                            Debug.LogError("[MAUScriptEngine] Variable " + vParams[0] + " doesn't exist!. Call first SETVAR");
                            // The text "NULL" is returned instead of null so scripts can test a
                            // missing variable with ISNULL.
                            return "NULL";
                        }
                    case "HASVAR":
                        return vVariablesDictionary.ContainsKey(vParams[0]).ToString();
                    case "REMOVEVAR":
                        if (vVariablesDictionary.ContainsKey(vParams[0]))
                        {
                            vVariablesDictionary.Remove(vParams[0]);
                        }

                        return string.Empty;
                    case "REMOVEROW":
                        // The third argument must be an integer. If it is not, the parse exception
                        // is caught below and the row is left alone.
                        MAUWorld.Instance.Script.CurrentScreen.RemoveRowFromHotspot(vParams[0], vParams[1], Int32.Parse(vParams[2]));
                        return string.Empty;
                    case "WRITELOG":
                        Debug.Log("MAUSL LOG - " + vParams[0]);
                        return string.Empty;
                    case "WRITELOGERROR":
                        Debug.LogError("MAUSL ERROR - " + vParams[0]);
                        return string.Empty;
                    case "WRITELOGWARNING":
                        Debug.LogWarning("MAUSL WARNING - " + vParams[0]);
                        return string.Empty;
                    case "ISNUMERIC":
                        int number;
                        // Only whole numbers count: "12" gives True, while "3.5" gives False.
                        return Int32.TryParse(vParams[0], out number).ToString();
                    case "OPENVIEWPORT":
                        bool overlap = false;
                        // A second argument that fails to parse sets overlap to false, the same
                        // value as when the argument is omitted.
                        if (vParams.Count > 1)
                        {
                            Boolean.TryParse(vParams[1], out overlap);
                        }

                        MAUSL.OpenViewport(vParams[0], overlap, false, true);
                        return string.Empty;
                    case "CLOSEVIEWPORT":
                        MAUSL.CloseViewport(vParams[0], true);
                        return string.Empty;
                    case "CLOSEALLVIEWPORTS":
                        MAUSL.CloseAllViewports();
                        return string.Empty;
                    case "CLOSELASTVIEWPORT":
                        MAUSL.CloseLastViewport();
                        return string.Empty;
                    case "OPENHOTSPOT":
                        MAUSL.OpenHotspot(vParams[0], true);
                        return string.Empty;
                    case "REMOVEHOTSPOT":
                        MAUSL.RemoveHotspot(vParams[0]);
                        return string.Empty;
                    case "DISABLEHOTSPOT":
                        MAUSL.DisableHotspot(vParams[0]);
                        return string.Empty;
                    case "ENABLEHOTSPOT":
                        MAUSL.EnableHotspot(vParams[0]);
                        return string.Empty;
                    case "FADE":
                        MAUSL.Fade(vParams[0],
                            Single.Parse(vParams[1], CultureInfo.InvariantCulture),
                            Single.Parse(vParams[2], CultureInfo.InvariantCulture),
                            Single.Parse(vParams[3], CultureInfo.InvariantCulture),
                            Single.Parse(vParams[4], CultureInfo.InvariantCulture),
                            Single.Parse(vParams[5], CultureInfo.InvariantCulture)
                        );

                        return string.Empty;
                    case "FADEIN":
                        // Color.white has all four components equal to 1, so only the single
                        // argument is read, as the fifth float.
                        MAUSL.Fade("ALL",
                            Color.white.r,
                            Color.white.g,
                            Color.white.b,
                            Color.white.a,
                            Single.Parse(vParams[0], CultureInfo.InvariantCulture)
                        );

                        return string.Empty;
                    case "REGISTERINCIDENT":
                        if (vParams.Count != 2)
                        {
                            Debug.LogError("[MAUScriptEngine] REGISTERINCIDENT needs 2 parameters");
                            return string.Empty;
                        }

                        // The second argument is wrapped as a one-element array, so this script
                        // form registers exactly one value.
                        MAUSL.RegisterIncident(vParams[0], new string[] { vParams[1] });
                        return string.Empty;
                    case "HASINCIDENT":
                        return MAUSL.HasIncident(vParams[0]).ToString();
                    case "SETINCIDENT":
                        MAUSL.SetIncident(vParams[0], vParams[1], false);
                        return string.Empty;
                    case "GETCURRENTINCIDENTSTATE":
                        return MAUSL.GetCurrentIncidentState(vParams[0]);
                    case "GETSTRING":
                        return "Test";
                    case "ADDTIMER":
                        if (!vTimersDictionary.ContainsKey(vParams[0]))
                        {
                            // New timers start at zero. Creating a duplicate only logs an error
                            // and keeps the running value.
                            vTimersDictionary.Add(vParams[0], 0.0f);
                        }
                        else
                        {
                            Debug.LogError("[MAUScriptEngine] Timer " + vParams[0] + " already created!. Call first REMOVETIMER");
                        }

                        return string.Empty;
                    case "HASTIMER":
                        return vTimersDictionary.ContainsKey(vParams[0]).ToString();
                    case "GETTIMER":
                        if (vTimersDictionary.ContainsKey(vParams[0]))
                        {
                            // Returns elapsed seconds formatted with the current culture, while
                            // the float arguments elsewhere are parsed with the invariant culture.
                            return vTimersDictionary[vParams[0]].ToString();
                        }
                        else
                        {
                            Debug.LogError("[MAUScriptEngine] Timer " + vParams[0] + " doesn't exist!. Call first ADDTIMER");
                            return "0";
                        }
                    case "REMOVETIMER":
                        if (vTimersDictionary.ContainsKey(vParams[0]))
                        {
                            vTimersDictionary.Remove(vParams[0]);
                        }

                        return string.Empty;
                    case "WAITFORSECONDS":
                        // An argument starting with "V" waits for the dialog's current video. Any
                        // other argument must parse as a float, and it takes effect only when the
                        // script's caller is the dialog manager.
                        if (vParams[0].StartsWith("V"))
                        {
                            MAUDialogManager.Instance.WaitForCurrentVideo();
                        }
                        else
                        {
                            float value = Single.Parse(vParams[0], CultureInfo.InvariantCulture);
                            if (m_Caller != null && m_Caller is MAUDialogManager)
                            {
                                MAUDialogManager.Instance.Wait(value);
                            }
                        }

                        return string.Empty;
                    case "CACHEGAMEOBJECT":
                        MAUSL.CacheGameObject(vParams[0]);
                        return string.Empty;
                    case "ENABLEGAMEOBJECT":
                        MAUSL.EnableGameObject(vParams[0]);
                        return string.Empty;
                    case "DISABLEGAMEOBJECT":
                        MAUSL.DisableGameObject(vParams[0], false);
                        return string.Empty;
                    case "SKIPDIALOGPHRASE":
                        // Phrase IDs are separated by '|'. For example, "3|7|12" becomes [3, 7,
                        // 12]; one non-integer piece fails the whole call.
                        string[] vArray = vParams[0].Split('|');
                        int[] vIDsToSkip = new int[vArray.Length];
                        for (int i = 0; i < vArray.Length; i++)
                        {
                            vIDsToSkip[i] = int.Parse(vArray[i]);
                        }

                        MAUSL.SkipDialogPhrase(vIDsToSkip);
                        return string.Empty;
                    case "RAND":
                        // Unity's integer Random.Range excludes its maximum, so RAND(1,4) returns
                        // 1, 2 or 3.
                        return Random.Range(Int32.Parse(vParams[0]), Int32.Parse(vParams[1])).ToString();
                    case "RANDOM":
                        return Random.Range(Int32.Parse(vParams[0]), Int32.Parse(vParams[1])).ToString();
                    case "RANDOMFLOAT":
                        // The float overload can return the maximum itself, and the result is
                        // formatted with the current culture.
                        return Random.Range(float.Parse(vParams[0], CultureInfo.InvariantCulture), Single.Parse(vParams[1], CultureInfo.InvariantCulture)).ToString();
                    case "SETANIMSTATE":
                        MAUSL.SetAnimState(vParams[0], vParams[1], Int32.Parse(vParams[2]), Single.Parse(vParams[3], CultureInfo.InvariantCulture));
                        return string.Empty;
                    case "SETANIMPARAMETER_BOOL":
                    case "SETANIMPARAMETER_INT":
                    case "SETANIMPARAMETER_FLOAT":
                        // The value goes through as text together with a one-letter type code
                        // chosen by the function name.
                        if (funcName.ToUpper().Equals("SETANIMPARAMETER_BOOL"))
                            MAUSL.SetAnimParameter(vParams[0], vParams[1], "B", vParams[2]);
                        else if (funcName.ToUpper().Equals("SETANIMPARAMETER_INT"))
                            MAUSL.SetAnimParameter(vParams[0], vParams[1], "I", vParams[2]);
                        else if (funcName.ToUpper().Equals("SETANIMPARAMETER_FLOAT"))
                            MAUSL.SetAnimParameter(vParams[0], vParams[1], "F", vParams[2]);

                        return string.Empty;
                    case "CONV_LOAD":
                        MAUSL.Conv_Load(vParams[0]);
                        return string.Empty;
                    case "CONV_SETNEXTLEVEL":
                        MAUSL.Conv_SetNextLevel(Int32.Parse(vParams[0]));
                        return string.Empty;
                    case "CONV_SETENABLEGOBACK":
                        if (vParams.Count > 1)
                        {
                            MAUSL.Conv_SetEnableGoBack(bool.Parse(vParams[0]), Int32.Parse(vParams[1]));
                        }
                        else
                        {
                            // -1 is passed when no second argument is given.
                            MAUSL.Conv_SetEnableGoBack(bool.Parse(vParams[0]), -1);
                        }

                        return string.Empty;
                    case "CONV_SETENABLEEXIT":
                        MAUSL.Conv_SetEnableExit(bool.Parse(vParams[0]));
                        return string.Empty;
                    case "CONV_REMOVEOPTION":
                        MAUSL.Conv_RemoveOption(vParams[0]);
                        return string.Empty;
                    case "CONV_EXIT":
                        MAUSL.Conv_Exit();
                        return string.Empty;
                    case "DELAY_CODE":
                        DelayedCode delayed = new DelayedCode();
                        // The first argument arrives raw, since DELAY_CODE is in DO_NOT_PROCESS. A
                        // plain number such as "2.5" becomes the delay in seconds directly;
                        // anything else is evaluated below.
                        if (!float.TryParse(vParams[0], NumberStyles.Float, CultureInfo.InvariantCulture, out delayed.fTime))
                        {
                            delayed.fTime = float.MaxValue;
                            // An evaluated result starting with "V" is treated as a video name,
                            // and the entry waits at float.MaxValue until OnVideoEnds fires for
                            // it. For example, GETVIDEOLENGTH(Vclip) yields "Vclip". A numeric
                            // result becomes the delay, and any other result throws and is logged.
                            string result = DoFunc(vParams[0]);
                            if (result.StartsWith("V"))
                            {
                                delayed.waitForVideo = result;
                            }
                            else
                            {
                                delayed.fTime = Single.Parse(result, CultureInfo.InvariantCulture);
                            }
                        }

                        // The stored code is the raw second argument, so a call such as
                        // SETVAR(a,1) stays whole. Quotes and anything after a ';' are already
                        // gone.
                        delayed.strCode = vParams[1];
                        delayed.caller = m_Caller;
                        m_vDelayedCode.Add(delayed);
                        return string.Empty;
                    case "FORCEGODBALLOONPOSITION":
                        return string.Empty;
                    case "GETITEM":
                        MAUSL.GetItem(vParams[0]);
                        return string.Empty;
                    case "ADDROW":
                        MAUSL.AddRow(vParams[0]);
                        return string.Empty;
                    case "PLAYDIALOG":
                        MAUSL.PlayDialog();
                        return string.Empty;
                    case "STOPDIALOG":
                        MAUSL.StopDialog();
                        return string.Empty;
                    case "GOTONEXTDIALOGROW":
                        MAUSL.GoToNextDialogRow();
                        return string.Empty;
                    case "GODDIALOGHIDE":
                        MAUSL.GodDialogHide();
                        return string.Empty;
                    case "SETDIALOGPOSITION":
                        if (vParams.Count != 2)
                        {
                            Debug.LogError("[MAUScriptEngine] ERROR! SETDIALOGPOSITION needs two FLOAT parameters. ");
                        }
                        else
                        {
                            MAUSL.SetDialogPosition(Single.Parse(vParams[0], CultureInfo.InvariantCulture), Single.Parse(vParams[1], CultureInfo.InvariantCulture));
                        }

                        return string.Empty;
                    case "SHOWFORBIDDEN":
                        MAUSL.ShowForbidden(vParams[0]);
                        return string.Empty;
                    case "SHOWVIDEOFULLSCREEN":
                        MAUSL.ShowVideoFullScreen(
                            vParams[0],
                            null,
                            string.Empty,
                            string.Empty,
                            string.Empty
                        );
                        return string.Empty;
                    case "SHOWITEM":
                        MAUSL.ShowItem(vParams[0]);
                        return string.Empty;
                    case "OPENSCENE":
                        bool resetAll = true;
                        // The reset flag defaults to true when missing, with an error logged. A
                        // second argument that fails to parse turns it to false.
                        if (vParams.Count > 1)
                        {
                            Boolean.TryParse(vParams[1], out resetAll);
                        }
                        else
                        {
                            Debug.LogError("[MAUScriptEngine] ERROR! OPENSCENE needs a second BOOL parameter telling if all must be reset. ");
                        }

                        MAUSL.OpenScene(vParams[0], resetAll);
                        return string.Empty;
                    case "SETFULLSCREENCINEMATICMODE":
                        MAUSL.SetFullScreenCinematicMode(vParams[0]);
                        return string.Empty;
                    case "SHOWUI":
                        MAUSL.ShowUI();
                        return string.Empty;
                    case "HIDEUI":
                        MAUSL.HideUI();
                        return string.Empty;
                    case "GETVIDEOLENGTH":
                        // Returns its evaluated argument unchanged, which lets DELAY_CODE receive
                        // a video name through it.
                        return vParams[0];
                    case "CHARACTER_GOTO":
                        if (vParams.Count < 2)
                        {
                            Debug.LogError("[MAUScriptEngine] ERROR! CHARACTER_GOTO needs 2 params!");
                            return string.Empty;
                        }

                        MAUSL.Character_Goto(vParams[0], vParams[1], null);
                        return string.Empty;
                    case "CHARACTER_GOTOHOTSPOT":
                        if (vParams.Count < 2)
                        {
                            Debug.LogError("[MAUScriptEngine] ERROR! CHARACTER_GOTOHOTSPOT needs 2 params!");
                            return string.Empty;
                        }

                        MAUSL.Character_GotoHotspot(vParams[0], vParams[1], null);
                        return string.Empty;
                    case "CHARACTER_ROTATETOWARDS":
                        if (vParams.Count < 2)
                        {
                            Debug.LogError("[MAUScriptEngine] ERROR! CHARACTER_ROTATETOWARDS needs 2 params!");
                            return string.Empty;
                        }

                        MAUSL.Character_RotateTowards(vParams[0], vParams[1]);
                        return string.Empty;
                    case "PLAYROWS":
                    case "INSERTROWS":
                    case "INSERTROWS_TEXTONLY":
                        // The first four arguments pass through as text. Later ones become row
                        // numbers, and non-integers are dropped, so PLAYROWS(a,b,c,d,1,x,3) passes
                        // [1, 3].
                        if (vParams.Count < 4)
                        {
                            Debug.LogError("[MAUScriptEngine] ERROR! " + funcName.ToUpper() + " needs 4 params o más!");
                            return string.Empty;
                        }

                        List<int> vListRowsInt = new List<int>();
                        int iSub0 = 0;
                        for (int i = 4; i < vParams.Count; i++)
                        {
                            if (Int32.TryParse(vParams[i], out iSub0))
                            {
                                vListRowsInt.Add(iSub0);
                            }
                        }

                        if (funcName.ToUpper().Equals("PLAYROWS"))
                        {
                            MAUSL.PlayRows(vParams[0], vParams[1], vParams[2], vParams[3], vListRowsInt.ToArray());
                        }
                        else if (funcName.ToUpper().Equals("INSERTROWS"))
                        {
                            MAUSL.InsertRows(vParams[0], vParams[1], vParams[2], vParams[3], vListRowsInt.ToArray());
                        }
                        else if (funcName.ToUpper().Equals("INSERTROWS_TEXTONLY"))
                        {
                            MAUSL.InsertRowsTextOnly(vParams[0], vParams[1], vParams[2], vParams[3], vListRowsInt.ToArray());
                        }

                        return string.Empty;
                    default:
                        // Unknown names are logged and yield an empty string, so their nested
                        // results count as empty text.
                        Debug.LogError("[MAUScriptEngine] " + funcName.ToUpper() + " not recognized!");
                        return string.Empty;
                }
            }
            catch (Exception ex)
            {
                // Any exception from argument handling or a handler is logged here and turns into
                // an empty string. An IF line then fails bool.Parse and logs a second error.
                Debug.LogError("[MAUScriptEngine] SCRIPT ERROR - Error en código: " + funcName + " -> " + ex.Message);
                return string.Empty;
            }
        }
        else
        {
            // No name-and-parentheses pattern was found, so the text is a literal such as "42" or
            // "True".
            return _strCode;
        }
    }

    /// <summary>
    /// Returns the first identifier in the text that is immediately followed by '(', together with
    /// everything from that '(' to the last ')', or null when there is none.
    /// </summary>
    MAUScriptCodeToken IdentifyToken(string _strCode)
    {
        // Pure function name without chars
        string _strCode_functionName = "((?:[a-z][a-z0-9_]*))";

        // Used to get the params
        string _strCode_functionParams = "(\\(.*\\))";

        // The name must start with a letter, and the match ignores case. Greedy ".*" runs to the
        // last ')', so "IF ISEQUAL(GETVAR(a),1)" yields ISEQUAL with "(GETVAR(a),1)".
        Regex _functionExtracter = new Regex(_strCode_functionName + _strCode_functionParams, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        Match matches = _functionExtracter.Match(_strCode);
        if (matches.Success)
        {
            // Group 1 is the function name; group 2 is the argument list including its outer
            // parentheses.
            string funcName = matches.Groups[1].ToString();
            string strParams = matches.Groups[2].ToString();

            return new MAUScriptCodeToken(funcName, strParams);
        }

        return null;
    }

    // Getters
    public string GetVar(string _strName)
    {
        // Returns null for a missing variable, whereas the script GETVAR returns "NULL" and logs
        // an error.
        if (vVariablesDictionary.ContainsKey(_strName))
        {
            return vVariablesDictionary[_strName];
        }

        return null;
    }

    /// <summary>
    /// Runs every pending entry at once, ignoring remaining time and any awaited video. Entries
    /// queued during the loop also run, because Count is re-read, and then the list is emptied.
    /// </summary>
    public void ForceExecuteDelayedCode()
    {
        for (int i = 0; i < m_vDelayedCode.Count; i++)
        {
            ExecuteScript(m_vDelayedCode[i].strCode, m_vDelayedCode[i].caller);
        }

        m_vDelayedCode.Clear();
    }

    // Reset
    public void Reset()
    {
        // Script variables, timers and WHILE loops are left untouched.
        m_vDelayedCode.Clear();
        m_vIfLevels.Clear();
        m_Caller = null;
    }

    // Setters
    public void SetLog(bool _bEnable)
    {
        // Gates the engine's trace logging. Parser traces additionally require a development
        // build.
        m_bLogEnabled = _bEnable;
    }

    /// <summary>
    /// Releases delayed code that waits for the video carried in param[0], which must be a
    /// MAUViewportVideo for the cast to succeed.
    /// </summary>
    private bool OnVideoEnds(GameEvent gameEvent, object[] param)
    {
        MAUViewportVideo video = (MAUViewportVideo) param[0];
        foreach (DelayedCode code in m_vDelayedCode)
        {
            // Only an End state with an exact name match counts. Zeroing fTime makes the next
            // Update run the entry, so it is not run here.
            if (video.VideoState == VideoState.End && code.waitForVideo == video.VideoName)
            {
                code.fTime = 0;
            }
        }

        return false;
    }

    #region Level Scene

    /// <summary>
    /// The object named "Scene", looked up by name and refreshed on each level load.
    /// </summary>
    private GameObject sceneGameObject;
    /// <summary>
    /// Components found on the Scene object, keyed by their type name string.
    /// </summary>
    private Dictionary<string, Component> screenCodeCache = new Dictionary<string, Component>();

    /// <summary>
    /// Called every time a new level is loaded
    /// </summary>
    void OnLevelWasLoaded(int _iLevel)
    {
        // Cached components belong to the previous scene, so the cache is emptied and the Scene
        // object looked up again.
        sceneGameObject = GameObject.Find("Scene");
        screenCodeCache.Clear();
    }

    /// <summary>
    /// Resolves a component on the Scene object by its type name and caches it. It returns null,
    /// with an error logged, when the Scene object or component is missing.
    /// </summary>
    private Component GetScreenCodeComponent(string screen)
    {
        Component screenCode = null;
        if (!screenCodeCache.ContainsKey(screen))
        {
            if (sceneGameObject == null)
            {
                sceneGameObject = GameObject.Find("Scene");
            }

            if (sceneGameObject != null)
            {
                // GetComponent(string) looks the component up by its type name, so the screen
                // argument must be that class name.
                screenCode = sceneGameObject.GetComponent(screen);
                if (screenCode != null)
                {
                    screenCodeCache.Add(screen, screenCode);
                }
                else
                {
                    Debug.LogError("[MAUScriptEngine] El objeto Scene no contiene un componente del tipo " + screen);
                }
            }
            else
            {
                Debug.LogError("[MAUScriptEngine] No existe el objeto Scene");
            }
        }
        else if (screenCodeCache[screen] != null)
        {
            // Unity's overloaded null check also treats a destroyed component as null, so only a
            // live cached component is returned here.
            screenCode = screenCodeCache[screen];
        }
        else
        {
            // The stale entry is dropped and null returned for this call, and the next call looks
            // the component up again.
            Debug.LogError("[MAUScriptEngine] Se ha eliminado el objeto " + screen + " del game object Scene");
            screenCodeCache.Remove(screen);
        }

        return screenCode;
    }

    /// <summary>
    /// Calls the named public instance method on the screen's component. It returns true only if
    /// the method was found and invoked; a missing method returns false without logging.
    /// </summary>
    public bool ExecuteInternalScript(string screen, string methodName)
    {
        if (AvoidExecuteScript)
        {
            return false;
        }

        Component scriptComponent = GetScreenCodeComponent(screen);
        if (scriptComponent != null)
        {
            Type scriptType = scriptComponent.GetType();
            if (scriptType != null)
            {
                methodName = TrimFuncName(methodName);
                // Invoke is given no arguments, so the named method must take no parameters, or
                // the invocation throws.
                MethodInfo methodToExecute = scriptType.GetMethod(methodName, (BindingFlags.Public | BindingFlags.Instance));
                if (methodToExecute != null)
                {
                    methodToExecute.Invoke(scriptComponent, null);
                    return true;
                }
            }
        }
        else
        {
            Debug.LogError("[MAUScriptEngine] Error intentando ejecutar: " + methodName + " de la pantalla " + screen);
        }

        return false;
    }

    /// <summary>
    /// Removes the characters | * &amp; - [ and ] from a name before method lookup. For example,
    /// "[Open-Door]*" becomes "OpenDoor".
    /// </summary>
    public static string TrimFuncName(string str)
    {
        return str.Replace("|", string.Empty).Replace("*", string.Empty).Replace("&", string.Empty).Replace("-", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty);
    }

    #endregion
}
