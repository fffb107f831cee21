/*
 * Holds one window's root GameObject and the panels built inside it, and maps UIMgr's lifecycle
 * calls onto that object. OnCreate makes the parent under UIMgr's UiRootWin, OnResume and OnHide
 * switch it on and off, and OnStop destroys every buffered panel and then the parent. Panels are
 * made on demand by GetUIPanel and kept in UIPanelBuffer, so OnCreate must run before any panel is
 * requested.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Client.UIScript
{
	public class UIBaseWindow	
	{
		public string WinUIPath = string.Empty ;
		private GameObject _winParent;
		public GameObject WinParent {
			get { return _winParent; }
		}
		
		public UIBaseWindow ()
		{
			_winParent = null;
		}
		
		// create window,  called when the window is created
		public virtual void OnCreate (string winName)
		{
			// The int Range excludes its maximum, so the suffix runs from 10000000 to 99999998,
			// e.g. "Lobby_48213007" for a winName of "Lobby".
			_winParent = ResourcesMgr.CreateEmptyGameObject (UIMgr.GetInstance ().UiRootWin,  winName + "_" + UnityEngine.Random.Range (10000000, 99999999));
		}
		
		// resume window,  called when the active window
		public virtual void OnResume ()
		{
			Display ();
		}
		
		// Stop window,  called when the window is hidden
		public virtual void OnStop ()
		{
			Destroy();
		}

        public virtual void RemoveWindow()
        {
            UIMgr.GetInstance().DestroyWindow(this);
        }
		
		// windo hidden
		public virtual void OnHide ()
		{
			Hide ();
		}
		
		public List<UIPanel> UIPanelBuffer = new List<UIPanel> ();
		
		internal void Display ()
		{
			_winParent.SetActive (true);
		}
		
		internal void Hide ()
		{
			_winParent.SetActive (false);
		}
		
		//@ generics
		public T GetUIPanel<T> (string path = "")where T:UIPanel
		{
			foreach (var item in UIPanelBuffer) {
				// Matches on the short type name only, so the namespace is ignored, and a cached
				// panel is returned even when path differs from the one it was built with.
				if (item.GetType ().Name == typeof(T).Name) {
					return (T)item;
				}
			}
			// Activator does not fill optional parameters, so T needs a constructor taking
			// (UIBaseWindow, string) and path is passed explicitly.
			T newPanel = (T)Activator.CreateInstance (typeof(T), this, path);
			UIPanelBuffer.Add (newPanel);
			return newPanel;
		}
		
		public bool ContainUIPanel<T> ()where T:UIPanel
		{
			foreach (var item in UIPanelBuffer) {
				if (item.GetType ().Name == typeof(T).Name) {
					return true;
				}
			}
			
			return false;
		}

        public bool ContainerUIPanel(UIPanel uiPanel)
        {
            return UIPanelBuffer.Contains(uiPanel);
        }
		
		public UIBaseWindow StartWindow<T> ()where T:UIBaseWindow,new()
		{
			return UIMgr.GetInstance ().StartWindow (new Intent (typeof(T)));
		}
		
		/// <summary>
		/// Destroy this instance.
		/// </summary>
		private void Destroy ()
		{
			for (int i = 0; i < UIPanelBuffer.Count; i++) {
                UIPanelBuffer[i].Destroy();
			}
            UIPanelBuffer.Clear();
			
			// Panels are destroyed first, while their parent still exists; the parent is then
			// removed at once rather than at frame end.
			GameObject.DestroyImmediate (_winParent);
			Resources.UnloadUnusedAssets();
		}

        //单UI删除
        public void RemovePanel(UIPanel uiPanel)
        {
            if (ContainerUIPanel(uiPanel))
            {
                uiPanel.Destroy();
                UIPanelBuffer.Remove(uiPanel);
            }
            else
            {
                Debug.Log(uiPanel.GetType().Name + "is not find in uiPanelBuffer,please check!");
            }
        }
	}
}
