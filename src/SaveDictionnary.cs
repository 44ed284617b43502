/*
 * A concrete string-to-string subclass of the generic SerializableDictionary, giving a closed,
 * non-generic type marked Serializable.
 */
using UnityEngine;
using System;



[Serializable]
public class SaveDictionnary : SerializableDictionary<string, string>
{

}
