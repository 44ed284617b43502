// Stand-in for TextMesh Pro (TMPro, absent here): text components as plain state (text, color) plus the link lookup
// members. Glyphs are not laid out: textInfo lists the characters and <link> spans parsed from the rich text.
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
	public enum TMP_VertexDataUpdateFlags { All = 255 }

	public abstract class TMP_Text : MonoBehaviour
	{
		[SerializeField] string m_text = "";
		[SerializeField] Color m_fontColor = new Color(1f, 1f, 1f, 1f);
		[System.NonSerialized] TMP_TextInfo m_TextInfo;

		public string text { get { return m_text; } set { m_text = value; m_TextInfo = null; } }

		public Color color { get { return m_fontColor; } set { m_fontColor = value; m_TextInfo = null; } }

		public TMP_TextInfo textInfo { get { return m_TextInfo ?? (m_TextInfo = new TMP_TextInfo(m_text, m_fontColor)); } }

		/// <summary>
		/// The body is empty in this stub, while TextMesh Pro pushes changed vertex data such as
		/// colors32 to the rendered mesh. Nothing is drawn here.
		/// </summary>
		public void UpdateVertexData(TMP_VertexDataUpdateFlags _Flags) { }
	}

	public class TextMeshProUGUI : TMP_Text { }

	public class TextMeshPro : TMP_Text { }

	public struct TMP_LinkInfo
	{
		internal string linkID;
		public int linkTextfirstCharacterIndex;
		public int linkTextLength;

		public string GetLinkID() { return linkID; }
	}

	public struct TMP_CharacterInfo
	{
		public int materialReferenceIndex;
		public int vertexIndex;
		public bool isVisible;
	}

	public struct TMP_MeshInfo
	{
		public Color32[] colors32;
	}

	public class TMP_TextInfo
	{
		public TMP_LinkInfo[] linkInfo;
		public TMP_CharacterInfo[] characterInfo;
		public TMP_MeshInfo[] meshInfo;

		internal TMP_TextInfo(string _Text, Color _Color)
		{
			List<TMP_LinkInfo> links = new List<TMP_LinkInfo>();
			List<TMP_CharacterInfo> chars = new List<TMP_CharacterInfo>();
			int visible = 0, open = -1;
			_Text = _Text ?? "";
			for (int i = 0; i < _Text.Length; i++)
			{
				int end = _Text[i] == '<' ? _Text.IndexOf('>', i) : -1;
				if (end > i)
				{
					string tag = _Text.Substring(i + 1, end - i - 1).Trim();
					if (tag.StartsWith("link="))
					{
						open = links.Count;
						links.Add(new TMP_LinkInfo { linkID = tag.Substring(5).Trim('"', '\''), linkTextfirstCharacterIndex = chars.Count });
					}
					else if (tag == "/link" && open >= 0)
					{
						TMP_LinkInfo link = links[open];
						link.linkTextLength = chars.Count - link.linkTextfirstCharacterIndex;
						links[open] = link;
						open = -1;
					}
					i = end;
					continue;
				}
				bool isVisible = !char.IsWhiteSpace(_Text[i]);
				chars.Add(new TMP_CharacterInfo { isVisible = isVisible, vertexIndex = 4 * visible });
				if (isVisible) visible++;
			}
			Color32[] colors = new Color32[4 * visible];
			Color32 color = new Color32((byte)(_Color.r * 255f), (byte)(_Color.g * 255f), (byte)(_Color.b * 255f), (byte)(_Color.a * 255f));
			for (int i = 0; i < colors.Length; i++) colors[i] = color;
			linkInfo = links.ToArray();
			characterInfo = chars.ToArray();
			// A single mesh entry holds every vertex color here, while TextMesh Pro keeps one
			// entry per material in use.
			meshInfo = new[] { new TMP_MeshInfo { colors32 = colors } };
		}
	}

	public static class TMP_TextUtilities
	{
		// With no glyph layout, a point on the text hits its first link; -1 when the text has none.
		public static int FindIntersectingLink(TMP_Text _Text, Vector3 _Position, Camera _Camera)
		{
			return _Text.textInfo.linkInfo.Length > 0 ? 0 : -1;
		}
	}
}
