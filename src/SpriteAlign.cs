using UnityEngine;

// this script can position a sprite relative to the screen
public class SpriteAlign : MyMono
{
	public enum Snap
	{
		NONE,
		TOP,
		BOTTOM,
		LEFT,
		RIGHT
	}

	public enum Position
	{
		XY,
		X,
		Y
	}

	public SpriteAlign.Snap snap;

	public SpriteAlign.Position consider;

	public Vector2 position;

	public Vector3 snappedPosition;

	private Vector2 lastPosition;

	public bool once;

	private bool onceDone;

	private bool snapDone;

	private PixelPerfect pixelPerfect;

	public bool updateConstantly;

	private void Start()
	{
		// In the editor a placement already marked done is cleared, so the one-time placement runs
		// again.
		if (Application.isEditor && this.onceDone)
		{
			this.onceDone = false;
		}
		if (this.once)
		{
			this.RefreshPosition(false);
			this.onceDone = true;
		}
	}

	private void Awake()
	{
		// Outside the editor this runs only when updateConstantly is set, and otherwise
		// pixelPerfect stays null.
		if (Application.isEditor || this.updateConstantly)
		{
			this.pixelPerfect = Camera.main.GetComponent<PixelPerfect>();
			this.RefreshSnap(false);
		}
	}

	public void RefreshSnap(bool snapCoords)
	{
		// With no sprite renderer, snappedPosition keeps its old value.
		if (this.spriteRenderer == null)
		{
			return;
		}
		// Uses the sprite asset's local bounds, so the transform's scale and position are ignored
		// here.
		Bounds bounds = this.spriteRenderer.sprite.bounds;
		if (this.snap == SpriteAlign.Snap.RIGHT)
		{
			// Gap from the right edge in pixels: screen width minus the sprite's right extent and
			// half the offset, both times zoom and 100 pixels per unit. With width 800, zoom 2,
			// extent 0.5 and offset 0, this gives 800 - 100 = 700, stored as 0.875 of the width.
			float num = (float)Screen.width - this.pixelPerfect.zoom * (bounds.min + bounds.size).x * 100f - this.pixelPerfect.zoom * (this.position.x / 2f) * 100f;
			this.snappedPosition.x = num / (float)Screen.width;
			if (snapCoords)
			{
				this.snappedPosition.x = this.RoundToNearestPixel(this.snappedPosition.x);
			}
		}
		else if (this.snap == SpriteAlign.Snap.LEFT)
		{
			// Same as RIGHT but measured from the left edge, so the screen width is not
			// subtracted.
			float num2 = this.pixelPerfect.zoom * (bounds.min + bounds.size).x * 100f - this.pixelPerfect.zoom * (this.position.x / 2f) * 100f;
			this.snappedPosition.x = num2 / (float)Screen.width;
			if (snapCoords)
			{
				this.snappedPosition.x = this.RoundToNearestPixel(this.snappedPosition.x);
			}
		}
		else if (this.snap == SpriteAlign.Snap.TOP)
		{
			// Vertical twin of RIGHT, measured down from the top using the height.
			float num3 = (float)Screen.height - this.pixelPerfect.zoom * (bounds.min + bounds.size).y * 100f - this.pixelPerfect.zoom * (this.position.y / 2f) * 100f;
			this.snappedPosition.y = num3 / (float)Screen.height;
			if (snapCoords)
			{
				this.snappedPosition.y = this.RoundToNearestPixel(this.snappedPosition.y);
			}
		}
		else if (this.snap == SpriteAlign.Snap.BOTTOM)
		{
			float num4 = this.pixelPerfect.zoom * (bounds.min + bounds.size).y * 100f - this.pixelPerfect.zoom * (this.position.y / 2f) * 100f;
			this.snappedPosition.y = num4 / (float)Screen.height;
			if (snapCoords)
			{
				this.snappedPosition.y = this.RoundToNearestPixel(this.snappedPosition.y);
			}
		}
	}

	/// <summary>
	/// Sums child renderer bounds when this object has no renderer of its own; with no children
	/// either, the picks stay null and reading their bounds throws.
	/// </summary>
	public Vector2 GetSize()
	{
		Vector2 result;
		if (this.spriteRenderer != null)
		{
			result = (Vector2)this.spriteRenderer.bounds.size;
		}
		else
		{
			SpriteRenderer spriteRenderer = null;
			SpriteRenderer spriteRenderer2 = null;
			SpriteRenderer spriteRenderer3 = null;
			SpriteRenderer spriteRenderer4 = null;
			foreach (SpriteRenderer spriteRenderer5 in base.GetComponentsInChildren<SpriteRenderer>())
			{
				// Picks children by transform position rather than bounds edges, so a wide child
				// that is not the leftmost by pivot is measured wrongly.
				if (spriteRenderer == null || spriteRenderer.gameObject.transform.position.x > spriteRenderer5.gameObject.transform.position.x)
				{
					spriteRenderer = spriteRenderer5;
				}
				if (spriteRenderer2 == null || spriteRenderer2.gameObject.transform.position.x < spriteRenderer5.gameObject.transform.position.x)
				{
					spriteRenderer2 = spriteRenderer5;
				}
				if (spriteRenderer3 == null || spriteRenderer3.gameObject.transform.position.y < spriteRenderer5.gameObject.transform.position.y)
				{
					spriteRenderer3 = spriteRenderer5;
				}
				if (spriteRenderer4 == null || spriteRenderer4.gameObject.transform.position.y > spriteRenderer5.gameObject.transform.position.y)
				{
					spriteRenderer4 = spriteRenderer5;
				}
			}
			result.x = spriteRenderer2.bounds.max.x - spriteRenderer.bounds.min.x;
			result.y = spriteRenderer3.bounds.max.y - spriteRenderer4.bounds.min.y;
		}
		return result;
	}

	public void RefreshPosition(bool snapCoords)
	{
		// Only reacts to a changed position; editing snap or consider alone does nothing until
		// position changes.
		if (this.position != this.lastPosition)
		{
			this.lastPosition = this.position;
			float num = (float)Mathf.FloorToInt((float)Screen.width * this.position.x);
			float num2 = (float)Mathf.FloorToInt((float)Screen.height * this.position.y);
			if (this.snap != SpriteAlign.Snap.NONE)
			{
				bool flag = false;
				// flag is assigned only when snapDone is already true, so outside play mode the
				// snap is recomputed on every change, while in play mode it applies once.
				if (!this.snapDone || (flag = !Application.isPlaying))
				{
					if (flag)
					{
						this.RefreshSnap(snapCoords);
					}
					this.snapDone = true;
					if (this.snap == SpriteAlign.Snap.LEFT || this.snap == SpriteAlign.Snap.RIGHT)
					{
						// The snapped fraction replaces the raw position only on the snapped axis.
						num = (float)Mathf.FloorToInt(this.snappedPosition.x * (float)Screen.width);
					}
					if (this.snap == SpriteAlign.Snap.TOP || this.snap == SpriteAlign.Snap.BOTTOM)
					{
						num2 = (float)Mathf.FloorToInt(this.snappedPosition.y * (float)Screen.height);
					}
				}
			}
			Vector3 vector = this.screenToWorld(num, num2, 0f);
			vector.z = base.transform.position.z;
			SpriteAlign.Position position = this.consider;
			if (position != SpriteAlign.Position.X)
			{
				if (position == SpriteAlign.Position.Y)
				{
					// A snapped axis is kept even when consider would otherwise hold it fixed.
					if (this.snap != SpriteAlign.Snap.RIGHT && this.snap != SpriteAlign.Snap.LEFT)
					{
						vector.x = base.transform.position.x;
					}
				}
			}
			else if (this.snap != SpriteAlign.Snap.TOP && this.snap != SpriteAlign.Snap.BOTTOM)
			{
				vector.y = base.transform.position.y;
			}
			if (snapCoords)
			{
				vector.x = this.RoundToNearestPixel(vector.x);
				vector.y = this.RoundToNearestPixel(vector.y);
				// Rounds to 0.01 units, one pixel at 100 pixels per unit.
				vector.z = this.RoundToNearestPixel(vector.z);
			}
			base.transform.position = vector;
		}
	}

	private void Update()
	{
		if (Application.isEditor && !this.onceDone)
		{
			this.RefreshPosition(false);
		}
	}

	public Vector3 Align(Vector3 val)
	{
		// Round trip through screen space; it returns the input unchanged apart from float error.
		Vector3 position = Camera.main.WorldToScreenPoint(val);
		Vector3 result = Camera.main.ScreenToWorldPoint(position);
		return result;
	}

	public float RoundToNearestPixel(float unityUnits)
	{
		float num = unityUnits * 100f;
		num = (float)Mathf.RoundToInt(num);
		return num / 100f;
	}
}
