/*
 * Loads per-language mouth-shape timing sequences for spoken phrases and returns them by phrase
 * code and language. Prepare scans one subfolder per language, two directories above
 * Application.dataPath. It parses each .ltf file with ParseLtf and merges files with the same name
 * across folders into one Phrase that holds a sequence per language. The Phrases array is the
 * serialized state and the private dictionary is not, so ConfigureDictionary must rebuild the
 * dictionary, keyed by phrase code, before GetPhonemes can answer lookups.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Globalization;

[System.Serializable]
public class LipSyncData
{    
    // ---------------
    // --- Classes ---
    // ---------------
    [System.Serializable]
    public class Phrase
    {
        /// <summary>
        /// One language's phoneme timeline for the enclosing phrase; the language string is the
        /// name of the folder the .ltf file came from.
        /// </summary>
        [System.Serializable]
    	public class PhonemeSequence 
        {
		    public string language;
            public MAUPhoneme[] sequence;
		    //---Constructors----
		    #region Constructors
		    public PhonemeSequence() { }
		    public PhonemeSequence(string l, MAUPhoneme[] seq) 
            {
                language = l;
                sequence = seq;
            }
		    #endregion
        
        }
    
        // --- Members ---
        
	    public string code; 
        /// <summary>
        /// Grows by one entry per AddSequence call; nothing stops two entries having the same
        /// language, and GetPhonemes then returns the first.
        /// </summary>
        public PhonemeSequence[] sequencesPerLanguage ;
        
        // --------------------
        // ---- Functions -----
        // --------------------
        //-------Public functions---
        public void AddSequence(string language, MAUPhoneme[] seq)
        {
            // Arrays have a fixed length, so the existing entries are copied into a list, the new
            // one is appended and the whole set becomes a new array.
            List<PhonemeSequence> newSeq = new List<PhonemeSequence>();
            if(sequencesPerLanguage != null)
                newSeq.AddRange(sequencesPerLanguage);
            newSeq.Add(new PhonemeSequence(language, seq));
            sequencesPerLanguage = newSeq.ToArray();
        }
        
        public MAUPhoneme[] GetPhonemes(string language)
        {
            // Linear search with an exact, case-sensitive match on the language name; it returns
            // null after logging when no entry matches.
            for(int i = 0; i < sequencesPerLanguage.Length; ++i)
            {
                if(sequencesPerLanguage[i].language == language)
                    return sequencesPerLanguage[i].sequence;
            
            }
            Debug.LogError("[MAULipSync] LipSyncData no contiene la secuencia de bocas en el idioma '"+language+"' para la frase '"+code+"'");
            return null;
            
        }
    }
    
    // --- Members ---
    public Phrase[] Phrases = null; 
    /// <summary>
    /// Working lookup table; it is private and of a type Unity does not serialize, so it is null
    /// after loading until Prepare or ConfigureDictionary builds it.
    /// </summary>
    private Dictionary<string, Phrase> PhrasesDictionary = null;

    // ------------------------------
    // ---------- Functions ---------
    // ------------------------------
    // --- Public Functions ---
    
    public void Prepare()
    {
        PhrasesDictionary = new Dictionary<string, Phrase>();
        string language;
        // Each subdirectory is one language named by its folder, e.g. a folder 'en' yields the
        // language 'en'.
        DirectoryInfo di = new DirectoryInfo(Application.dataPath + "/../../LipSyncData");
        DirectoryInfo[] directories = di.GetDirectories();
        
        Debug.Log("[MAULipSync] Encontrados " + directories.Length + " idiomas.");
        
        foreach(DirectoryInfo directory in directories)
        {
            language = directory.Name;
            FileInfo[] info = directory.GetFiles("*.ltf");
            foreach(FileInfo f in info)
            {
                // Keyed by file name with extension, so 'hello.ltf' in two language folders
                // becomes one Phrase with code 'hello' and two sequences.
                if(!PhrasesDictionary.ContainsKey(f.Name))
                {   
                    Phrase p = new Phrase();
                    p.code = System.IO.Path.GetFileNameWithoutExtension(f.Name);
                    p.AddSequence(language, ParseLtf(f.FullName));
                    PhrasesDictionary.Add(f.Name, p);
                }
                else
                {
                    PhrasesDictionary[f.Name].AddSequence(language, ParseLtf(f.FullName));
                }
            }
            
            Debug.Log("[MAULipSync] Lenguaje: " + language + " (" + info.Length + " ficheros procesados).");
            
        }

        // Phrases is replaced only when at least one file was found; otherwise its previous
        // contents remain.
        if(PhrasesDictionary.Count > 0)
        {
            Phrases = new Phrase[PhrasesDictionary.Count];
            PhrasesDictionary.Values.CopyTo(Phrases, 0);
        }
        else
            Debug.LogError("[MAULipSync] No se ha encontrado ninguna frase.");
        
    }
    
    /// <summary>
    /// Reads a line-based .ltf file: a count on the line after '// Num. Phonemes', then, after '//
    /// Phoneme Timing List' and one skipped line, that many rows of 'number start end' separated by
    /// single spaces. Times are parsed with the invariant culture so '0.25' reads the same in any
    /// locale. If the timing list header comes before the count, no rows are read.
    /// </summary>
    public MAUPhoneme[] ParseLtf(string phrasePath)
    {
        int numPhonemes = 0;
        List<MAUPhoneme> phonemes = new List<MAUPhoneme>();
        MAUPhoneme m = null;
        using(StreamReader sr = File.OpenText(phrasePath))
        {
            do
            {// Leemos el fichero
                string str = sr.ReadLine();
               
                if(str == "// Num. Phonemes")
                {
                    str = sr.ReadLine();
                    numPhonemes = int.Parse(str);
                }
                else if(str == "// Phoneme Timing List")
                {
                    str = sr.ReadLine();
                    for(int i = 0; i < numPhonemes; ++i )
                    {
                        str = sr.ReadLine();
                        
                        string[] values = str.Split(' ');
                        
                        // A row such as '12 0.30 0.45' becomes phoneme 12 from 0.30 s to 0.45 s; a
                        // malformed number or a missing column throws.
                        m = new MAUPhoneme(byte.Parse(values[0]), 
                                            float.Parse(values[1], CultureInfo.InvariantCulture), 
                                            float.Parse(values[2], CultureInfo.InvariantCulture));
                        phonemes.Add(m);
                    }
                }
            }while(!sr.EndOfStream);
            
            //Ajuste de final: boca cerrada (fonema 40)
            if(m != null)
            {
                // Example: if the last row is '12 1.20 1.45', a zero-length phoneme 40 at 1.45 s
                // is appended; if the last row is already 40, nothing is added.
                if(m.phonemeNumber != 40)
                    phonemes.Add(new MAUPhoneme(40, m.endSeconds, m.endSeconds));
            }
        }
        
        return phonemes.ToArray();
    }
    
    /// <summary>
    /// Rebuilds the lookup from the serialized Phrases, keyed by code without extension, which is
    /// the key GetPhonemes looks up; for a duplicated code the first phrase is kept and the second
    /// is only logged.
    /// </summary>
    public void ConfigureDictionary()
    {
        if(Phrases != null)
        {
            PhrasesDictionary = new Dictionary<string, Phrase>();
            foreach(Phrase p in Phrases)
            {
                if(PhrasesDictionary.ContainsKey(p.code))
                    Debug.Log("[MAULipSync] Se han encontrado dos frases con el mismo código: " + p.code);
                else
                {
                    PhrasesDictionary.Add(p.code, p);// Key = p.code; Value = phrase
                }
            }
        }
        else
            Debug.LogError("[MAULipSync] LipSyncData no contiene ninguna frase.");
    }
	
	/// <summary>
	/// Two-stage lookup: the phrase by code, then the sequence by language inside that Phrase; a
	/// miss at either stage logs an error and returns null.
	/// </summary>
	public MAUPhoneme[] GetPhonemes(string code, string language)
	{
		if(PhrasesDictionary.ContainsKey(code))
		{
			return PhrasesDictionary[code].GetPhonemes(language);
		}
		else
		{
			Debug.LogError("[MAULipSync] LipSyncData no contiene la secuencia de bocas para la frase '" + code + "'");
			return null;
		}
	
	}
}
