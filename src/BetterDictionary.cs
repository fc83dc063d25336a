/*
 * Wraps a Dictionary so that Unity can serialize it. The live dictionary is not serialized: before
 * serialization its pairs are copied into parallel key and value arrays that Unity stores, and
 * after deserialization those arrays rebuild the dictionary and are released. The inner dictionary
 * is created lazily, so every member handles it being null. Readers report empty, false or a
 * missing key, while writers and the Keys, Values and struct-enumerator accessors create it first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class BetterDictionary<TKey,TValue> : 
	IDictionary<TKey,TValue>, ISerializationCallbackReceiver{
	/// <summary>
	/// Excluded from Unity serialization and null until the first write, or until deserialization
	/// finds stored arrays, which is why each member checks it first.
	/// </summary>
	[System.NonSerialized]
	Dictionary<TKey,TValue> _dict;

	// IDictionary<TKey, TValue> implementation
	#region IDictionary<TKey, TValue> implementation

	public void Add (TKey key, TValue value)
	{
		if (_dict == null) {
			_dict = new Dictionary<TKey, TValue> ();
		}
		_dict.Add (key, value);
	}

	public bool ContainsKey (TKey key)
	{
		if (_dict == null) {
			return false;
		}
		return _dict.ContainsKey(key);
	}

	public ICollection<TKey> Keys {
		get { 
			if (_dict == null) {
				_dict = new Dictionary<TKey, TValue>();
			}
			return _dict.Keys;
		}
	}

	public bool Remove (TKey key)
	{
		if (_dict == null) {
			return false;
		}
		return _dict.Remove(key);
	}

	public bool TryGetValue (TKey key, out TValue value)
	{
		if (_dict == null) {
			value = default(TValue);
			return false;
		}
		return _dict.TryGetValue(key, out value);
	}

	public ICollection<TValue> Values {
		get { 
			if (_dict == null) {
				_dict = new Dictionary<TKey, TValue>();
			}
			return _dict.Values;
		}
	}

	public TValue this [TKey key] {
		get {
			if (_dict == null) {
				// Throws the same exception type as a missing key, so a dictionary that was never
				// created acts like one without the key rather than failing on a null reference.
				throw new KeyNotFoundException ();
			}
			return _dict[key];
		}
		set {
			if (_dict == null) {
				_dict = new Dictionary<TKey, TValue> ();
			}
			_dict[key] = value;
		}
	}

	#endregion

	#region ICollection<KeyValuePair<TKey, TValue>> implementation

	void ICollection<KeyValuePair<TKey,TValue>>.Add (KeyValuePair<TKey, TValue> item)
	{
		if (_dict == null) {
			_dict = new Dictionary<TKey, TValue> ();
		}
		((ICollection<KeyValuePair<TKey, TValue>>)_dict).Add(item);
	}

	public void Clear ()
	{
		if (_dict != null) {
			_dict.Clear();
		}
	}

	bool ICollection<KeyValuePair<TKey,TValue>>.Contains (KeyValuePair<TKey, TValue> item)
	{
		if (_dict == null) {
			return false;
		}
		return ((ICollection<KeyValuePair<TKey, TValue>>)_dict).Contains(item);
	}

	void ICollection<KeyValuePair<TKey,TValue>>.CopyTo (KeyValuePair<TKey, TValue>[] array, int arrayIndex)
	{
		if (_dict == null) {
			return;
		}
		((ICollection<KeyValuePair<TKey, TValue>>)_dict).CopyTo (array, arrayIndex);
	}

	bool ICollection<KeyValuePair<TKey,TValue>>.Remove (KeyValuePair<TKey, TValue> item)
	{
		if (_dict == null) {
			return false;
		}
		return ((ICollection<KeyValuePair<TKey, TValue>>)_dict).Remove (item);
	}

	bool ICollection<KeyValuePair<TKey,TValue>>.IsReadOnly { get { return false; } }

	#endregion

	#region IEnumerable implementation

	IEnumerator IEnumerable.GetEnumerator ()
	{
		if (_dict == null) {
			return Enumerable.Empty<KeyValuePair<TKey, TValue>> ().GetEnumerator ();
		}
		return ((IEnumerable)_dict).GetEnumerator ();
	}

	#endregion

	#region IEnumerable<KeyValuePair<TKey, TValue>> implementation

	IEnumerator<KeyValuePair<TKey, TValue>> IEnumerable<KeyValuePair<TKey, TValue>>.GetEnumerator ()
	{
		if (_dict == null) {
			return Enumerable.Empty<KeyValuePair<TKey, TValue>> ().GetEnumerator ();
		}
		return ((IEnumerable<KeyValuePair<TKey, TValue>>)_dict).GetEnumerator ();
	}

	#endregion

	#region ISerializationCallbackReceiver implementation

	/// <summary>
	/// These hold the serialized form only between callbacks: OnBeforeSerialize fills them and
	/// OnAfterDeserialize sets them back to null, and index i of both arrays forms one pair.
	/// </summary>
	[SerializeField]
	TKey[] _keys;
	[SerializeField]
	TValue[] _values;

	void ISerializationCallbackReceiver.OnAfterDeserialize ()
	{
		if (_keys != null && _values != null) {
			if (_dict == null) {
				_dict = new Dictionary<TKey, TValue>(_keys.Length);
			} else {
				// Reusing an existing dictionary means clearing it, so pairs removed before the
				// last save do not survive the reload.
				_dict.Clear();
			}
			// A shorter value array leaves the extra keys with default values: keys {a,b,c} with
			// values {1,2} give a=1, b=2, c=default. Assigning through the indexer instead of Add
			// lets a repeated key keep its last value rather than throw.
			for (int i = 0; i < _keys.Length; i++) {
				if (i < _values.Length) {
					_dict[_keys[i]] = _values[i];
				} else {
					_dict [_keys [i]] = default(TValue);
				}
			}
		}
		// The arrays are dropped whether or not they were used, leaving the dictionary as the only
		// live copy of the data.
		_keys = null;
		_values = null;
	}

	void ISerializationCallbackReceiver.OnBeforeSerialize ()
	{
		// An empty or uncreated dictionary is stored as null arrays, which OnAfterDeserialize
		// treats as nothing to load.
		if (_dict == null || _dict.Count == 0) {
			_keys = null;
			_values = null;
		} else {
			int count = _dict.Count;
			_keys = new TKey[count];
			_values = new TValue[count];

			int i = 0;
			// Keys and values are written at the same index in one pass, which keeps the two
			// arrays aligned.
			foreach (var kvp in _dict) {
				_keys[i] = kvp.Key;
				_values[i] = kvp.Value;
				++i;
			}
		}
	}

	#endregion

	public int Count {
		get {
			return (_dict == null) ? 0 : _dict.Count;
		}
	}

	/// <summary>
	/// Unlike the interface enumerators, this one creates the inner dictionary when it is absent,
	/// because it must return the concrete dictionary enumerator type; foreach over this class
	/// binds here.
	/// </summary>
	public Dictionary<TKey, TValue>.Enumerator GetEnumerator ()
	{
		if (_dict == null) {
			_dict = new Dictionary<TKey, TValue> ();
		}
		return _dict.GetEnumerator ();
	}
}
