/*
 * Inspector fields for a web view demo: a URL, an HTML string, JavaScript, an eval string, and URL
 * schemes that default to unity, mailto and tel.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.Demo;

namespace VoxelBusters.NativePlugins.Demo
{
	public class WebViewDemo : NPDisabledFeatureDemo
	{
        #region Fields

		[SerializeField]
		private string			m_url;

		[SerializeField, Multiline(6)]
		private string			m_HTMLString;
	
		[SerializeField]
		private string			m_javaScript;
	
		[SerializeField]
		private string			m_evalString;
	
		[SerializeField]
		private	string[]		m_schemeList		= new string[] { "unity", "mailto", "tel" };

        #endregion
	}
}
