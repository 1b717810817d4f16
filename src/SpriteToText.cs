using UnityEngine;

[ExecuteInEditMode]
public class SpriteToText : MyMono
{
	public enum Position
	{
		XY,
		X,
		Y
	}

	public SpriteToText.Position consider;

	public Vector2 position;

	private Vector2 lastPosition;

	public bool once;

	private bool onceDone;

	private void Start()
	{
		if (this.once)
		{
			this.RefreshPosition();
			this.onceDone = true;
		}
	}

	public void RefreshPosition()
	{
		// Position is a screen fraction, so 0.5 means the centre.
		if (this.position != this.lastPosition)
		{
			this.lastPosition = this.position;
			Vector3 vector = this.screenPcToWorld(this.position.x, this.position.y, 0f);
			vector.z = base.transform.position.z;
			SpriteToText.Position position = this.consider;
			if (position != SpriteToText.Position.X)
			{
				if (position == SpriteToText.Position.Y)
				{
					// consider Y keeps x from the transform, and X keeps y; XY overwrites both.
					vector.x = base.transform.position.x;
				}
			}
			else
			{
				vector.y = base.transform.position.y;
			}
			base.transform.position = vector;
		}
	}

	private void Update()
	{
		// With once set, Start marks it done and the per-frame refresh stops.
		if (!this.onceDone)
		{
			this.RefreshPosition();
		}
	}
}
