/*
 * Wraps one GameObject and gives lazy, cached access to the widget components on it, plus value
 * shortcuts that read or write through them. Each getter queries its component only while the
 * cache field is null, and each shortcut returns an empty string, 0 or null, or ignores the write,
 * when the component is absent.
 */
using UnityEngine;

namespace Client.UIScript
{
	public class UIItem
	{
		protected GameObject _gameObject = null;
		private Transform _root = null;

		private UILabel _label;
		private UISprite _sprite;
		private UITexture _texture;
		private UISlider _slider;
		private UIInput _input;
		private UIGrid _uiGrid;
		private UIPopupList _uiPopupList;
		private UIToggle _uiToggle;

		public UIItem (GameObject gameObject)
		{
			_gameObject = gameObject;
			_root = gameObject.transform;
		}

		public Transform root {
			get { return _root; }
		}

		public GameObject Content {
			get { return _gameObject;}
		}

		public virtual void Destroy ()
		{
			// GameObject.Destroy takes effect at the end of the frame; clearing the field leaves
			// the lazy getters with no object to query afterwards.
			GameObject.Destroy(_gameObject);
			_gameObject = null;
		}

		public UILabel label {
			get {
				if (_label == null) {
					// Unlike the other getters this also searches child objects, so a label nested
					// below the root is found.
					_label = _gameObject.GetComponentInChildren<UILabel>();
				}
				return _label;
			}
		}
		
		public string text {
			get {
				if (label != null) {
					return label.text;
				}
				return string.Empty;
			}
			set {
				if (label != null) {
					label.text = value;
				}
			}
		}
		
		public UISprite sprite {
			get {
				// A missing component leaves the cache null, so every later access calls
				// GetComponent again.
				if (_sprite == null) {
					_sprite = _gameObject.GetComponent<UISprite>();
				}
				return _sprite;
			}
		}
		
		public string spriteName {
			get {
				if (sprite != null) {
					return sprite.spriteName;
				}
				return string.Empty;
			}
			set {
				if (sprite != null) {
					sprite.spriteName = value;
				}
			}
		}
		
		public UITexture texture {
			get {
				if(_texture == null) {
					_texture = _gameObject.GetComponent<UITexture>();
				}
				return _texture;
			}
			set {
				// Lets a caller replace the cached component; setting null makes the next get look
				// it up again.
				_texture = value;
			}
		}
		
		public Texture mainTexture {
			get {
				if (texture != null) {
					return texture.mainTexture;
				}
				return null;
			}
			set {
				if (texture != null) {
					texture.mainTexture = value;
				}
			}
		}
		
		public UISlider slider {
			get {
				if (_slider == null) {
					_slider = _gameObject.GetComponent<UISlider>();
				}
				return _slider;
			}
		}
		
		public float value {
			get {
				if(slider == null) {
					return 0;
				}
				return slider.value;
			}
			set {
				if (slider != null) {
					slider.value = value;
				}
			}
		}
		
		public UIInput Input {
			get {
				if (_input == null) {
					_input = _gameObject.GetComponent<UIInput>();
				}
				return _input;
			}
		}
		
		public string InputValue {
			get {
				if (Input == null) {
					return string.Empty;
				}
				return Input.value;
			}
			set {
				if (Input != null) {
					Input.value = value;
				}
			}
		}
		
		/// <summary>
		/// Needs a UIInput on this object whose first child carries a UILabel; both the input value
		/// and that label's shown text are emptied.
		/// </summary>
		public void InputClear() {
			Input.value = string.Empty;
			Input.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
		}
		
		public Transform ActiveObj (Transform root,bool isActiove) {
			if (root == null) {
				return null;
			}
			root.gameObject.SetActive(isActiove);
			return root;
		}
		
		public Transform ActiveObj (string path,bool isActiove) {
			// The path is relative to this item's root transform; an empty path or a missing child
			// returns null without changing anything.
			if (_root == null || string.IsNullOrEmpty(path)) {
				return null;
			}
			Transform child = _root.FindChild (path);
			if (child == null) {
				return null;
			}
			return ActiveObj (child,isActiove);
		}
		
		public UIGrid grid {
			get {
				if (_uiGrid == null) {
					_uiGrid = _gameObject.GetComponent<UIGrid>();
				}
				return _uiGrid;
			}
			set {
				_uiGrid = value;
			}
		}
		
		public UIPopupList uiPopupList {
			get {
				if (_uiPopupList == null) {
					_uiPopupList = _gameObject.GetComponent<UIPopupList>();
				}
				return _uiPopupList;
			}
		}
		
		public UIToggle uiToggle {
			get {
				if (_uiToggle == null) {
					_uiToggle = _gameObject.GetComponent<UIToggle>();
				}
				return _uiToggle;
			}
		}
		
	}
}
