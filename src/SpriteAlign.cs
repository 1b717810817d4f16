/*
 * Moves the object to a point given as fractions of the screen width and height, optionally
 * replacing x or y with an edge-snapped fraction that RefreshSnap derives from the sprite bounds
 * and the main camera's PixelPerfect zoom. Awake fetches that zoom and computes the snap, but only
 * in the editor or when updateConstantly is set. Start places the object once when once is set,
 * and Update keeps placing it in the editor until that has happened.
 */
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

	public Snap snap;

	public Position consider;

	public Vector2 position;

	/// <summary>
	/// Fractions of the screen size written by RefreshSnap; only the axis that matches the snap
	/// edge is set.
	/// </summary>
	public Vector3 snappedPosition;

	/// <summary>
	/// Starts at zero, so a position of (0,0) is not applied until position has changed at least
	/// once.
	/// </summary>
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
		if (Application.isEditor || this.updateConstantly)
		{
			this.pixelPerfect = Camera.main.GetComponent<PixelPerfect>();
			this.RefreshSnap(false);
		}
	}

	public void RefreshSnap(bool snapCoords)
	{
		if (this.spriteRenderer == null)
		{
			return;
		}
		Bounds bounds = this.spriteRenderer.sprite.bounds;
		if (this.snap == Snap.RIGHT)
		{
			// Pixel column for the right edge: the screen width minus the sprite's bounds max x
			// and half of position.x, both scaled by zoom and 100 pixels per unit. Width 1000,
			// zoom 2, max x 0.5 and position.x 0.1 give 1000 - 100 - 10 = 890, stored as 0.89.
			float screenX = Screen.width - this.pixelPerfect.zoom * (bounds.min + bounds.size).x * 100f - this.pixelPerfect.zoom * (this.position.x / 2f) * 100f;
			this.snappedPosition.x = screenX / Screen.width;
			if (snapCoords)
			{
				this.snappedPosition.x = this.RoundToNearestPixel(this.snappedPosition.x);
			}
		}
		else if (this.snap == Snap.LEFT)
		{
			// The same sum, measured from the left edge of the screen.
			float screenX = this.pixelPerfect.zoom * (bounds.min + bounds.size).x * 100f - this.pixelPerfect.zoom * (this.position.x / 2f) * 100f;
			this.snappedPosition.x = screenX / Screen.width;
			if (snapCoords)
			{
				this.snappedPosition.x = this.RoundToNearestPixel(this.snappedPosition.x);
			}
		}
		else if (this.snap == Snap.TOP)
		{
			// TOP and BOTTOM repeat the RIGHT and LEFT sums on y, against Screen.height.
			float screenY = Screen.height - this.pixelPerfect.zoom * (bounds.min + bounds.size).y * 100f - this.pixelPerfect.zoom * (this.position.y / 2f) * 100f;
			this.snappedPosition.y = screenY / Screen.height;
			if (snapCoords)
			{
				this.snappedPosition.y = this.RoundToNearestPixel(this.snappedPosition.y);
			}
		}
		else if (this.snap == Snap.BOTTOM)
		{
			float screenY = this.pixelPerfect.zoom * (bounds.min + bounds.size).y * 100f - this.pixelPerfect.zoom * (this.position.y / 2f) * 100f;
			this.snappedPosition.y = screenY / Screen.height;
			if (snapCoords)
			{
				this.snappedPosition.y = this.RoundToNearestPixel(this.snappedPosition.y);
			}
		}
	}

	public Vector2 GetSize()
	{
		Vector2 result;
		if (this.spriteRenderer != null)
		{
			result = this.spriteRenderer.bounds.size;
		}
		else
		{
			// Without its own renderer, the extremes are picked by each child's transform
			// position, not by its bounds. The size then spans from the leftmost child's bounds
			// min to the rightmost child's max, and likewise on y.
			SpriteRenderer leftmost = null;
			SpriteRenderer rightmost = null;
			SpriteRenderer topmost = null;
			SpriteRenderer bottommost = null;
			foreach (SpriteRenderer child in this.GetComponentsInChildren<SpriteRenderer>())
			{
				if (leftmost == null || leftmost.gameObject.transform.position.x > child.gameObject.transform.position.x)
				{
					leftmost = child;
				}
				if (rightmost == null || rightmost.gameObject.transform.position.x < child.gameObject.transform.position.x)
				{
					rightmost = child;
				}
				if (topmost == null || topmost.gameObject.transform.position.y < child.gameObject.transform.position.y)
				{
					topmost = child;
				}
				if (bottommost == null || bottommost.gameObject.transform.position.y > child.gameObject.transform.position.y)
				{
					bottommost = child;
				}
			}
			result.x = rightmost.bounds.max.x - leftmost.bounds.min.x;
			result.y = topmost.bounds.max.y - bottommost.bounds.min.y;
		}
		return result;
	}

	public void RefreshPosition(bool snapCoords)
	{
		if (this.position != this.lastPosition)
		{
			this.lastPosition = this.position;
			// Floors to whole pixels: a width of 1280 and a position.x of 0.25 give 320.
			float screenX = Mathf.FloorToInt(Screen.width * this.position.x);
			float screenY = Mathf.FloorToInt(Screen.height * this.position.y);
			if (this.snap != Snap.NONE)
			{
				bool editing = false;
				// editing is assigned only when snapDone is already true, so outside play mode the
				// snap is recomputed on every change, while in play mode it applies once.
				if (!this.snapDone || (editing = !Application.isPlaying))
				{
					// On the first pass editing stays false, so the snapped value computed
					// earlier, as in Awake, is used unchanged.
					if (editing)
					{
						this.RefreshSnap(snapCoords);
					}
					this.snapDone = true;
					if (this.snap == Snap.LEFT || this.snap == Snap.RIGHT)
					{
						screenX = Mathf.FloorToInt(this.snappedPosition.x * Screen.width);
					}
					if (this.snap == Snap.TOP || this.snap == Snap.BOTTOM)
					{
						screenY = Mathf.FloorToInt(this.snappedPosition.y * Screen.height);
					}
				}
			}
			Vector3 world = this.screenToWorld(screenX, screenY, 0f);
			world.z = this.transform.position.z;
			// X keeps the current y unless snapping to TOP or BOTTOM, Y keeps the current x unless
			// snapping to LEFT or RIGHT, and XY moves both.
			if (this.consider != Position.X)
			{
				if (this.consider == Position.Y)
				{
					if (this.snap != Snap.RIGHT && this.snap != Snap.LEFT)
					{
						world.x = this.transform.position.x;
					}
				}
			}
			else if (this.snap != Snap.TOP && this.snap != Snap.BOTTOM)
			{
				world.y = this.transform.position.y;
			}
			if (snapCoords)
			{
				// Rounds world units to hundredths, which is one pixel at 100 pixels per unit.
				world.x = this.RoundToNearestPixel(world.x);
				world.y = this.RoundToNearestPixel(world.y);
				world.z = this.RoundToNearestPixel(world.z);
			}
			this.transform.position = world;
		}
	}

	private void Update()
	{
		// This is cheap every frame because RefreshPosition returns early while position is
		// unchanged.
		if (Application.isEditor && !this.onceDone)
		{
			this.RefreshPosition(false);
		}
	}

	public Vector3 Align(Vector3 val)
	{
		return Camera.main.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(val));
	}

	public float RoundToNearestPixel(float unityUnits)
	{
		// 1.237 becomes 123.7, rounds to 124, and returns 1.24.
		float pixels = unityUnits * 100f;
		pixels = Mathf.RoundToInt(pixels);
		return pixels / 100f;
	}
}
