/*
 * Lays out one sprite glyph per character of a string and centres the row on the object's resting
 * position. Start makes the first child SpriteRenderer the template, builds a sprite lookup and
 * shows any preset text. Set grows a pool of cloned renderers, assigns each character's sprite and
 * position, hides the leftover renderers, then moves the parent so the row is centred.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TextPrinter : MyMgr {
	/// <summary>
	/// Keyed by array index as text when addressByIndex is set, otherwise by sprite name, which
	/// lookups expect as "alpha_" plus the character code.
	/// </summary>
	Dictionary<string, Sprite> spritesMap;
	public Sprite[] templates;
	List<SpriteRenderer> renderers;
	SpriteRenderer sp;
	public bool addressByIndex;
	public string expandKerning;
	public string shrinkKerning;
	public bool customKerning;
	Vector3 defaultPos = Vector3.zero;
	public Color color = Color.white;
	public float kerningValue;
	bool initedDefaultPos = false;
	Vector3 spritePosition;


	/// <summary>
	/// Clones the template until there is one renderer per character; clones start hidden and
	/// tinted, and the pool never shrinks.
	/// </summary>
	private void ensureCapacity(int textLength)
	{
		int difference = textLength - renderers.Count;
		for (int index = 0; index < difference; index ++) 
		{
			GameObject clone = (GameObject)Instantiate(sp.gameObject,
			                                          sp.gameObject.transform.position,
			                                          sp.gameObject.transform.rotation);
			clone.transform.parent = transform;
			clone.renderer.enabled = false;
			SpriteRenderer sprRenderer = (SpriteRenderer)clone.renderer;
			sprRenderer.color = color;
			renderers.Add(sprRenderer);
		}
	}

	void Start()
	{
		// Set depends on the template, pool and lookup built here, so Start must run first.
		sp = GetComponentInChildren<SpriteRenderer>();
		spritePosition = sp.transform.localPosition;
		sp.color = color;
		sp.enabled = false;
		renderers = new List<SpriteRenderer>();
		renderers.Add(sp);
		
		spritesMap = new Dictionary<string, Sprite>();
		for (int i = 0; i < templates.Length; i ++) 
		{
			Sprite item = templates[i];
			if(addressByIndex)
			{
				spritesMap.Add(i.ToString(), item);
			}
			else
			{
				spritesMap.Add(item.name, item);
			}
		}
		if(text != null && text.Length > 0)
		{
			Set(text);
		}
	}

	public Sprite GetSpriteByName(string spriteName)
	{
		if(addressByIndex)
		{
			return spritesMap[spriteName];
		}
		else
		{
			// Only the first character is used: "A" maps to the key "alpha_65", and a missing key
			// throws.
			return spritesMap["alpha_" + ((int)spriteName[0])];
		}
	}
	public Sprite GetSpriteByName(char spriteChar)
	{
		if(addressByIndex)
		{
			return spritesMap[spriteChar.ToString()];
		}
		else
		{
			return spritesMap["alpha_" + ((int)spriteChar)];
		}
	}

	public float count(string input, string searched)
	{
		float result = 0;
		int pos = -1;
		// Searching from pos + 1 counts overlapping matches, so "aaa" holds "aa" twice.
		while((pos = input.IndexOf(searched, pos + 1)) != -1)
		{
			result ++;
		}
		return result;
	}
	public string text;
	public void Set(string value)
	{
		if(value == null)
		{
			value = string.Empty;
		}
		if(!initedDefaultPos)
		{
			initedDefaultPos = true;
			defaultPos = transform.position;
		}
		// Custom kerning places the glyphs in world space, so the parent starts from its resting
		// place.
		transform.position = defaultPos;
		ensureCapacity(value.Length);
		int valueIndex = 0;

		Vector3 start = Vector3.zero;
		Vector3 current = Vector3.zero;
		float radius = 0;
		float kern = 0;
		float length = 0;
		for (; valueIndex < value.Length; valueIndex ++) 
		{
			string curStr = value[valueIndex].ToString();
			GameObject go = renderers[valueIndex].gameObject;
			Sprite curSprite = GetSpriteByName(curStr);
			renderers[valueIndex].sprite = curSprite;
			kern = 0;
			if(expandKerning != null)
			{
				// Each occurrence of the character in expandKerning widens its gap by one unit,
				// and each occurrence in shrinkKerning narrows it by one.
				kern += count(expandKerning, curStr);
			}
			if(shrinkKerning != null)
			{
				kern -= count(shrinkKerning, curStr);
			}
			if(customKerning)
			{
				radius = pixelPerfect.zoom * ((curSprite.bounds.extents.x * 100) + kerningValue);
			}
			else
			{
				// Kerning units are hundredths here: extents 0.5 with kern 1 gives radius 0.51, a
				// cell 1.02 wide.
				radius = curSprite.bounds.extents.x + kern/100;
			}
			length += radius * 2;
			Vector3 spritePosition = Vector3.zero;
			// Both still being zero marks the first glyph, which anchors the row at the template's
			// offset or at the resting position's screen point.
			if(start == current && start == Vector3.zero)
			{
				if(customKerning)
				{
					start = current = Camera.main.WorldToScreenPoint(defaultPos);
					spritePosition = current;
					current.x += pixelPerfect.zoom * kern;
				}
				else
				{
					spritePosition = this.spritePosition;
					start = current = spritePosition;
					spritePosition.x += radius;
					current.x += (radius * 2);
				}
			}
			else
			{
				if(customKerning)
				{
					current.x += radius;
					spritePosition = current;
					current.x += pixelPerfect.zoom * kern;
				}
				else
				{
					current.x += radius;
					spritePosition = current;
					current.x += radius;
				}
			}
			if(customKerning)
			{
				go.transform.position = Camera.main.ScreenToWorldPoint(spritePosition);
			}
			else
			{
				go.transform.localPosition = spritePosition;
			}
			if(renderers[valueIndex].enabled == false)
			{
				renderers[valueIndex].enabled = true;
			}
		}
		// Enabled renderers always form a prefix of the pool, so hiding stops at the first one
		// already hidden.
		for(; valueIndex < renderers.Count; valueIndex ++)
		{
			
			if(renderers[valueIndex].enabled)
			{
				renderers[valueIndex].enabled = false;
			}
			else
			{
				break;
			}
		}

		if(customKerning) 
		{		
			Vector3 middleStart = Camera.main.WorldToScreenPoint(defaultPos);
			
			// Shifts left by half the screen span the cursor covered, centring the row on the
			// resting position.
			middleStart.x -= (current.x - start.x) / 2;
			transform.position = Camera.main.ScreenToWorldPoint(middleStart);
		} 
		else 
		{		
			Vector3 middleStart = defaultPos;
			// length sums every cell width, so moving left by half of it centres the row.
			middleStart.x -= (length) / 2;
			transform.position = middleStart;
		}
	}
}
