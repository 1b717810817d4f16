/*
 * Shows, flashes and clears a text element (guiText, textMesh or textPrinter) using one of three
 * kinds of transition: instant, fade with iTween, or a move between an off-screen side and a home
 * position. Off-screen targets are computed in viewport space and turned into world coordinates
 * through the main camera. Each FlashText call takes a new requestId, and every delayed step
 * compares its captured id against the current one, so a later call makes earlier pending steps
 * return without acting. The collider, when present, is enabled while text is shown and disabled
 * on hide, clear or reset.
 */
using UnityEngine;

public class TextManager : MyMono {	
	public bool stableText = false;

	public delegate void OnHideWhenFlash();

	private enum SideType { LEFT=0, TOP=1, BOTTOM=2, RIGHT=3 };

	public enum TransitionType { FADE_IN_OUT=0, SPRING_FROM_UP=1, SPRING_FROM_LEFT=2, SPRING_FROM_RIGHT=3, NONE=4, MOVE_FROM_RIGHT=5, SPRING_FROM_DOWN=6, MOVE_FROM_LEFT=7 };

	public bool startClear = true;
	public bool isSpriteToText = false;
	/// <summary>
	/// Home position captured in Awake and changed only by SetX and SetY; when snapping is active,
	/// the defaultPosition property returns the aligner's snapped position instead.
	/// </summary>
	private Vector3 _defaultPosition;
	private SpriteAlign spriteToText;

	/// <summary>
	/// Viewport coordinate of the screen centre; adding offsideOffset (1) puts a point one full
	/// screen width or height away, for example x = -0.5 for LEFT.
	/// </summary>
	private float idlePosition = 0.5f;
	private float offsideOffset = 1f;

	public iTween.EaseType transitionType = iTween.EaseType.easeOutExpo;

	public TransitionType transitions = TransitionType.SPRING_FROM_UP;

	/// <summary>
	/// For TOP the viewport point is (0.5, 1.5, 0.5), which is converted to world space; only the y
	/// value is returned. ViewportToWorldPoint reads the z of 0.5 as a distance from the camera.
	/// </summary>
	private float GetOffScreenValue(SideType side) {
		Vector3 startPos = Vector3.one * idlePosition;
		float offset = offsideOffset;
		
		if (side == SideType.LEFT) {
			startPos.x -= offset;
		} else if(side == SideType.RIGHT) {
			startPos.x += offset;
		} else if(side == SideType.TOP) {
			startPos.y += offset;
		} else if(side == SideType.BOTTOM) {
			startPos.y -= offset;
		}
		
		Vector3 value = Camera.main.ViewportToWorldPoint(startPos);
		if(side == SideType.LEFT || side == SideType.RIGHT) {
			return value.x;
		} else {
			return value.y;
		}
	}

	/// <summary>
	/// Logical visibility. It becomes true only when the text is actually shown, not when a
	/// transition starts.
	/// </summary>
	private bool isTextVisible;
	/// <summary>
	/// Incremented by each FlashText call. Delayed callbacks compare their captured copy against it
	/// to drop stale work.
	/// </summary>
	private int requestId;

	public bool IsVisible() {
		return isTextVisible;
	}

	private Vector3 defaultPosition {
		get {
			if(isSpriteToText && spriteToText.snap != SpriteAlign.Snap.NONE) {
				return spriteToText.snappedPosition;
			} else {
				return _defaultPosition;
			}
		}
	}

	/// <summary>
	/// Updates the stored home position rather than the snapped one, then moves there at once; the
	/// text is reset only when hide is true.
	/// </summary>
	public void SetX(float x, bool hide) {
		Vector3 pos = _defaultPosition;
		pos.x = x;
		_defaultPosition = pos;
		if(hide) {
			ResetText();
		}
		setPosition(_defaultPosition);
	}
	
	/// <summary>
	/// Unlike SetX, this always resets the text before moving.
	/// </summary>
	public void SetY(float y) {
		Vector3 pos = _defaultPosition;
		pos.y = y;
		_defaultPosition = pos;
		ResetText ();
		setPosition(_defaultPosition);
	}
	
	private void setPosition(Vector3 v) {
		if(isSpriteToText) {
			spriteToText.position = v;
		} else {
			transform.position = v;
		}
	}
	
	private Vector3 getPosition() {
		if(isSpriteToText) {
			return spriteToText.position;
		} else {
			return transform.position;
		}
	}

	/// <summary>
	/// Runs before Start and before any position call, so _defaultPosition holds the position from
	/// the scene.
	/// </summary>
	void Awake() {
		spriteToText = Find<SpriteAlign>();
		_defaultPosition = getPosition();
		isTextVisible = !startClear;
	}

	void Start() {
		// With startClear, fade and instant modes are hidden, while move modes are placed
		// off-screen immediately (time 0) on the side from which the first FlashText starts its
		// exit move.
		if(startClear) {
			if(transitions == TransitionType.FADE_IN_OUT || transitions == TransitionType.NONE) {
				hide(gameObject);
			} else {
				float shift = 0f;
				string axis = "x";
				
				if (transitions == TransitionType.SPRING_FROM_UP) {
					shift = GetOffScreenValue(SideType.TOP);
					axis = "y";
				} else if (transitions == TransitionType.SPRING_FROM_DOWN) {
					shift = GetOffScreenValue(SideType.BOTTOM);
					axis = "y";
				} else if (transitions == TransitionType.SPRING_FROM_LEFT
				           || transitions == TransitionType.MOVE_FROM_RIGHT) {
					shift = GetOffScreenValue(SideType.LEFT);
				} else if (transitions == TransitionType.SPRING_FROM_RIGHT
				           || transitions == TransitionType.MOVE_FROM_LEFT) {
					shift = GetOffScreenValue(SideType.RIGHT);
				}
				iTween.MoveTo(gameObject, iTween.Hash(axis, shift, "time", 0f, "ignoretimescale", true, "isSpriteToText", isSpriteToText));
			}
			if (gameObject.collider2D != null) {
				gameObject.collider2D.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Only the first non-null text component, checked in the order guiText, textMesh, textPrinter,
	/// is cleared.
	/// </summary>
	public void ResetText() {
		hide (gameObject);
		
		if (gameObject.collider2D != null) {
			gameObject.collider2D.enabled = false;
		}

		if(guiText != null) {
			guiText.text = null;
		} else if(textMesh != null) {
			textMesh.text = null;
		} else if(textPrinter != null) {
			textPrinter.Set(null);
		}
	}

	/// <summary>
	/// Animates the text out on the side or with the fade used by its transition. It does not
	/// change requestId.
	/// </summary>
	public void ClearText() {
		iTween.Stop(gameObject);
		abort();
		
		isTextVisible = false;

		if(transitions == TransitionType.NONE) {
			hide(gameObject);
		} else if(transitions == TransitionType.FADE_IN_OUT) {
			iTween.FadeTo(gameObject, iTween.Hash("alpha", 0F, "time", 0.25F, "ignoretimescale", true));
		} else {
			float shift = 0f;
			string axis = "x";
			
			if (transitions == TransitionType.SPRING_FROM_UP) {
				shift = GetOffScreenValue(SideType.TOP);
				axis = "y";
			} else if (transitions == TransitionType.SPRING_FROM_DOWN) {
				shift = GetOffScreenValue(SideType.BOTTOM);
				axis = "y";
			} else if (transitions == TransitionType.SPRING_FROM_LEFT
			           || transitions == TransitionType.MOVE_FROM_RIGHT) {
				shift = GetOffScreenValue(SideType.LEFT);
			} else if (transitions == TransitionType.SPRING_FROM_RIGHT
			           || transitions == TransitionType.MOVE_FROM_LEFT) {
				shift = GetOffScreenValue(SideType.RIGHT);
			}
			iTween.MoveTo(gameObject, iTween.Hash(axis, shift, "time", 0.25F, "easetype", transitionType, "ignoretimescale", true, "isSpriteToText", isSpriteToText));
		}
		
		if (gameObject.collider2D != null) {
			gameObject.collider2D.enabled = false;
		}
	}
	
	/// <summary>
	/// A null message keeps the current text and only runs the show transition.
	/// </summary>
	public void ShowText(float duration) {
		FlashText(null, duration, null);
	}
	
	public void FlashText(string message, float duration) {
		FlashText(message, duration, null);
	}
	
	/// <summary>
	/// Returns true for any non-null message, even when no text component exists. A null message
	/// changes nothing and returns false.
	/// </summary>
	public bool DirectSetText(string message) {
		if (message != null) {
			if(guiText != null) {
				guiText.text = message;
			} else if(textMesh != null) {
				textMesh.text = message;
			} else if(textPrinter != null) {
				textPrinter.Set(message);
			}
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// With stableText, a call is ignored only when guiText already shows the same message and
	/// visible() is true.
	/// </summary>
	public void FlashText(string message, float duration, OnHideWhenFlash onHide) {
		if(stableText) {
			if(guiText != null) {
				if(guiText.text != null && message != null && guiText.text.Equals(message) && visible()) {
					return;
				}
			}
		}
		// Captured before any delay so that callbacks from older calls can detect that they have
		// been replaced.
		int currentRequestId = ++requestId;

		isTextVisible = false;
		iTween.Stop(gameObject);

		abort ();
		

		// Instant mode ignores duration, so the text stays until it is cleared.
		if(transitions == TransitionType.NONE) {
			if(onHide != null) {
				onHide();
			}

			if(gameObject.collider2D != null) {
				gameObject.collider2D.enabled = true;
			}
			isTextVisible = true;

			// A non-null message is shown just by setting it; only a null message (ShowText)
			// reaches the instant alpha-1 fade that reveals the existing text.
			if(DirectSetText(message)) {
				return;
			}
			iTween.FadeTo(gameObject, iTween.Hash("alpha", 1F, "time", 0.0F, "ignoretimescale", true));
		} else if(transitions == TransitionType.FADE_IN_OUT) {
			// Fade out over 0.25 s, then the delayed step swaps the text and fades it in over 0.75
			// s.
			iTween.FadeTo(gameObject, iTween.Hash("alpha", 0F, "time", 0.25F, "ignoretimescale", true));

			// onHide runs here, after the old text has faded out and before the new message is
			// set.
			delay(0.25f, true, delegate() {
				if(currentRequestId != requestId) {
					return;
				}

				isTextVisible = true;

				if(gameObject.collider2D != null) {
					gameObject.collider2D.enabled = true;
				}

				if(onHide != null) {
					onHide();
				}

				DirectSetText(message);

				iTween.FadeTo(gameObject, iTween.Hash("alpha", 1F, "time", 0.75F, "ignoretimescale", true));

				// With duration 2, the fade-out starts after a 2 s delay, and the collider is
				// disabled by a separate 2 s delay, provided no newer request has arrived.
				if(duration > 0) {
					iTween.FadeTo(gameObject, iTween.Hash("alpha", 0F, "time", 0.25F, "delay", duration, "ignoretimescale", true));

					if(gameObject.collider2D != null) {
						delay(duration, delegate() {
							if(currentRequestId != requestId) {
								return;
							}

							gameObject.collider2D.enabled = false;
						});
					}
				}
			});
		} else {
			// shift is the off-screen exit value on the chosen axis, and defaultShift is the home
			// value to which the text returns.
			float shift = 0f;
			string axis = "x";
			float defaultShift = 0f;
			
			if (transitions == TransitionType.SPRING_FROM_UP) {
				shift = GetOffScreenValue(SideType.TOP);
				axis = "y";
				defaultShift = defaultPosition.y;
			} else if (transitions == TransitionType.SPRING_FROM_DOWN) {
				shift = GetOffScreenValue(SideType.BOTTOM);
				axis = "y";
				defaultShift = defaultPosition.y;
			} else if (transitions == TransitionType.SPRING_FROM_LEFT
			           || transitions == TransitionType.MOVE_FROM_RIGHT) {
				shift = GetOffScreenValue(SideType.LEFT);
				defaultShift = defaultPosition.x;
			} else if (transitions == TransitionType.SPRING_FROM_RIGHT
			           || transitions == TransitionType.MOVE_FROM_LEFT) {
				shift = GetOffScreenValue(SideType.RIGHT);
				defaultShift = defaultPosition.x;
			}
			// The current text leaves first. The new message is set only in the delayed step,
			// while it is off-screen.
			iTween.MoveTo(gameObject, iTween.Hash(axis, shift, "time", 0.25F, "easetype", transitionType, "ignoretimescale", true, "isSpriteToText", isSpriteToText));
			
			delay(0.25f, true, delegate() {
				if(currentRequestId != requestId) {
					return;
				}
				
				if(gameObject.collider2D != null) {
					gameObject.collider2D.enabled = true;
				}
				
				isTextVisible = true;
				
				if(onHide != null) {
					onHide();
				}
				
				DirectSetText(message);

				// MOVE_FROM_RIGHT leaves to the left but jumps to the right side before coming
				// back, so the text keeps travelling right to left; MOVE_FROM_LEFT is the mirror
				// case.
				if (transitions == TransitionType.MOVE_FROM_RIGHT) {
					Vector3 px = getPosition();
					px.x = GetOffScreenValue(SideType.RIGHT);
					setPosition(px);
				} else if (transitions == TransitionType.MOVE_FROM_LEFT) {
					Vector3 px = getPosition();
					px.x = GetOffScreenValue(SideType.LEFT);
					setPosition(px);
				}

				// Moves along one axis only, so the other coordinate stays where the jump or the
				// previous position left it.
				iTween.MoveTo(gameObject, iTween.Hash(axis, defaultShift, "time", 0.75F, "easetype", transitionType, "ignoretimescale", true, "isSpriteToText", isSpriteToText));
				
				// A positive duration queues the exit move after that delay. Zero or a negative
				// value leaves the text on screen.
				if(duration > 0) {
					iTween.MoveTo(gameObject, iTween.Hash(axis, shift, "time", 0.25F, "delay", duration, "easetype", transitionType, "ignoretimescale", true, "isSpriteToText", isSpriteToText));
					
					if(gameObject.collider2D != null) {
						delay(duration, delegate() {
							if(currentRequestId != requestId) {
								return;
							}
							
							gameObject.collider2D.enabled = false;
						});
					}
				}
			});
		}
	}
}
