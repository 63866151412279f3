/*
 * Describes one lane as an asset: its kind, width, sprite and a width scale curve that defaults to
 * a flat 1. Prepare must run before MinSpriteU and MaxSpriteU are read.
 */
using UnityEngine;
using System;

[Serializable]
[CreateAssetMenu()]
public class LaneBlueprint : ScriptableObject
{
	#region Types
	public enum Type
	{
		Forward,
		Oncoming,
        Spacer,
        Center
    }
    #endregion

    #region Constants
    #endregion

    #region Public Members
    public Type type = Type.Forward;
	public float width;
	public Sprite sprite;
    public AnimationCurve widthScale = new AnimationCurve(new Keyframe(0,1), new Keyframe(1, 1));
	#endregion

	#region Protected Members
	private float _minSpriteU;
	private float _maxSpriteU;
	#endregion

	#region Private Members
	#endregion

	public float MinSpriteU { get { return _minSpriteU; } }
	public float MaxSpriteU { get { return _maxSpriteU; } }

	#region MonoBehaviour Functions
	#endregion

	#region Public Methods
	public void Prepare()
	{
		// Pixel x is divided by texture width, so a rect from 128 to 256 in a 512 wide texture
		// gives 0.25 and 0.5.
		_minSpriteU = sprite.textureRect.min.x / sprite.texture.width;
		_maxSpriteU = sprite.textureRect.max.x / sprite.texture.width;
	}
	#endregion

	#region Protected Methods
	#endregion

	#region Private Methods
	#endregion

	#region Callbacks
	#endregion
}
