/*
 * Lazily created singleton that tracks at most one TeachEffect per ID. AddPanel ignores IDs that
 * are already present, RemoveEffect destroys and forgets one effect, and Clean destroys all of
 * them.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeachControl
{
	private static TeachControl instance;
	public static TeachControl Instance
	{
		get
		{
			if (instance == null) {
				instance = new TeachControl();
			}
			return instance;
		}
	}

	private Dictionary<long, TeachEffect> dictionary;

	public TeachControl()
	{
		dictionary = new Dictionary<long, TeachEffect>();
	}

	public void RemoveEffect(long ID)
	{
		if (dictionary.ContainsKey(ID)) {
			// Destroys the effect before removing its entry, so its anchor object is not left in
			// the scene.
			dictionary[ID].Destroy();
			dictionary.Remove(ID);
		}
	}

	public void AddPanel(TeachVO vo)
	{
		if (!dictionary.ContainsKey(vo.ID)) {
			TeachEffect effect = new TeachEffect();
			effect.selectId = vo.ID;
			effect.Init();

			dictionary.Add(vo.ID, effect);
		}
	}

	public void Clean()
	{
		foreach (TeachEffect e in dictionary.Values) {
			e.Destroy();
		}
		dictionary.Clear();
	}
}

public class TeachVO
{
	public long ID;
}
