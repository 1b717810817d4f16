/*
 * Moves the object to a screen-fraction position through screenPcToWorld, keeping its z and,
 * depending on consider, its current x or y. Because it runs in edit mode, Update keeps re-placing
 * it until a one-time Start placement is done.
 */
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

	public Position consider;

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
		if (this.position != this.lastPosition)
		{
			this.lastPosition = this.position;
			Vector3 world = this.screenPcToWorld(this.position.x, this.position.y, 0f);
			world.z = this.transform.position.z;
			// X keeps the current y, Y keeps the current x, and XY moves both.
			if (this.consider != Position.X)
			{
				if (this.consider == Position.Y)
				{
					world.x = this.transform.position.x;
				}
			}
			else
			{
				world.y = this.transform.position.y;
			}
			this.transform.position = world;
		}
	}

	private void Update()
	{
		if (!this.onceDone)
		{
			this.RefreshPosition();
		}
	}
}
