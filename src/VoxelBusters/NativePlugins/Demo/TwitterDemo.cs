/*
 * Inspector-editable share content for a Twitter demo: an image, a message and a link, where the
 * message and the link have default values.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.Demo;

namespace VoxelBusters.NativePlugins.Demo
{
	public class TwitterDemo : NPDisabledFeatureDemo
	{
		#region Fields

		[SerializeField]
		private Texture2D			m_shareImage;

		[SerializeField]
		private string				m_shareMessage		= "this is what I wanted to share";

		[SerializeField]
		private string              m_shareURL			= "http://www.voxelbusters.com";

		#endregion
	}
}
