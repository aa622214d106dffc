/*
 * Stores key-value pairs as two parallel serializable lists so Unity can save them. A key's
 * position in keys gives its value's position in values. Lookups, updates and removals each search
 * keys linearly and then act on the same index in both lists.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SerializedDictionary<Key, Value>{

	[SerializeField] List<Key> keys = new List<Key>();
	[SerializeField] List<Value> values = new List<Value>();

	public int Count {
		get { return keys.Count; }
	}

	public void Remove(Key key){
		if(!keys.Contains(key)){
			return;
		}
		var index = keys.IndexOf(key);
		keys.RemoveAt(index);
		values.RemoveAt(index);
	}


	public bool TryGetValue(Key key, out Value value){
		// If the two lists have drifted to different lengths, both are emptied and the lookup
		// fails.
		if(keys.Count != values.Count){
			keys.Clear();
			values.Clear();
			value = default(Value);
			return false;
		}
		if(!keys.Contains(key)){
			value = default(Value);
			return false;
		}
		var index = keys.IndexOf(key);
		value = values[index];
		return true;
	}

	public Value Get(Key key) {
		if (!keys.Contains(key)) {
			return default(Value);
		}
		var index = keys.IndexOf(key);
		return values[index];
	}

	public void Set(Key key, Value value){
		if(!keys.Contains(key)){
			keys.Add(key);
			values.Add(value);
			return;
		}
		var index = keys.IndexOf(key);
		values[index] = value;
	}
}


[System.Serializable]
public class GlyphDictionary : SerializedDictionary<int, TGlyph> {
	
}

[System.Serializable]
public class KerningDictionary : SerializedDictionary<int, float> {
}
