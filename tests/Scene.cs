using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps static state, so the tests run one at a time, each on a fresh start.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Scene
{
	// Every static field of the engine, the game and the start, with its value at launch.
	static List<KeyValuePair<FieldInfo, object>> launch;

	// Puts those statics back as at launch (an object that a static holds is made anew), fills
	// PlayerPrefs with key, value pairs and opens the train-selection scene at a train (1-based), as
	// the start does.
	public static void Open(int train, params object[] prefs)
	{
		if (launch == null)
		{
			launch = new List<KeyValuePair<FieldInfo, object>> ();
			foreach (Assembly assembly in new[] { typeof(Engine).Assembly, typeof(TrainSelectionHandler).Assembly, typeof(Host).Assembly })
			{
				foreach (Type type in assembly.GetTypes ())
				{
					foreach (FieldInfo field in type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					{
						if (!field.IsLiteral && !field.IsInitOnly && !type.Name.StartsWith ("<"))
							launch.Add (new KeyValuePair<FieldInfo, object> (field, field.GetValue (null)));
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> field in launch)
		{
			object value = field.Value;
			field.Key.SetValue (null, value == null || value is string || value is ValueType ? value : Activator.CreateInstance (value.GetType ()));
		}
		for (int i = 0; i < prefs.Length; i += 2)
		{
			if (prefs[i + 1] is int number)
				PlayerPrefs.SetInt ((string)prefs[i], number);
			else
				PlayerPrefs.SetString ((string)prefs[i], (string)prefs[i + 1]);
		}
		GlobalVariables.i_CurrentTrainSelected = train - 1;
		Host.Boot ();
	}
}
