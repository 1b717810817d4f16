using UnityEngine;

/// <summary>
/// Saved values over PlayerPrefs; each change is saved at once.
/// </summary>
public class MyPrefs
{
	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	public static PrefVal GetVal(string key, int defaultValue)
	{
		return new PrefVal(key, defaultValue);
	}

	/// <summary>
	/// A saved set of bits, with the bits the game service has confirmed saved beside it.
	/// </summary>
	public class PrefVal
	{
		private string key;
		private int value;
		private int confirmed;
		private bool changed;

		public PrefVal(string key, int defaultValue)
		{
			this.key = key;
			this.value = GetInt(key, defaultValue);
			this.confirmed = GetInt(key + "_confirmed", 0);
		}

		/// <summary>
		/// Adds the bits; hasChanged tells whether any of them was new.
		/// </summary>
		public void sum(int bits)
		{
			if ((this.value | bits) == this.value) return;
			this.value |= bits;
			this.changed = true;
			SetInt(this.key, this.value);
		}

		public bool hasChanged()
		{
			return this.changed;
		}

		public bool isConfirmed()
		{
			return (this.value & ~this.confirmed) == 0;
		}

		public int getValue()
		{
			return this.value;
		}

		public int getConfirmed()
		{
			return this.confirmed;
		}

		public void confirm(int bits)
		{
			this.confirmed |= bits;
			SetInt(this.key + "_confirmed", this.confirmed);
		}
	}
}
