using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The NGUI replacement: clicks, controls and their change callbacks, tweens, and the inventory example scripts on its item types.
[Collection("Engine")]
public class NGUITests
{
	public NGUITests() { EngineHost.Reset(); }

	static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	[Fact]
	public void ClickReachesListenerAndEnabledButtonOnly()
	{
		UIButton btn = Add<UIButton>("Btn");
		btn.gameObject.AddComponent<UISprite>().spriteName = "up";
		btn.disabledSprite = "off";
		var got = new List<string>();
		UIEventListener.Get(btn.gameObject).onClick = go => got.Add("listener " + go.name);
		btn.onClick.Add(new EventDelegate(() => got.Add("button " + UIButton.current.name)));
		NGUIHost.Click(btn.gameObject);
		got.Sort();
		Assert.Equal(new[] { "button Btn", "listener Btn" }, got);
		btn.isEnabled = false;
		Assert.Equal("off", btn.GetComponent<UISprite>().spriteName);
		Assert.Equal("button=disabled", NGUIHost.Describe(btn.gameObject));
		NGUIHost.Click(btn.gameObject);
		Assert.Equal(2, got.Count);
		btn.isEnabled = true;
		Assert.Equal("up", btn.GetComponent<UISprite>().spriteName);
		bool pressed = false;
		UIEventListener.Get(btn.gameObject).onPress = (go, p) => pressed = p;
		NGUIHost.Press(btn.gameObject, true);
		Assert.True(pressed);
	}

	[Fact]
	public void ToggleGroupIsExclusive()
	{
		UIToggle a = Add<UIToggle>("A"), b = Add<UIToggle>("B");
		a.group = b.group = 3;
		a.value = true;
		EngineHost.Frame(0.02f);
		int changes = 0;
		b.onChange.Add(new EventDelegate(() => { if (UIToggle.current == b) changes++; }));
		Assert.True(a.value);
		Assert.False(b.value);
		NGUIHost.Click(b.gameObject);
		Assert.True(b.value);
		Assert.False(a.value);
		Assert.Equal(1, changes);
		NGUIHost.Click(b.gameObject); // an active toggle of a group stays on
		Assert.True(b.value);
		Assert.True(NGUIHost.SetValue(a.gameObject, "true"));
		Assert.Equal("toggle=off", NGUIHost.Describe(b.gameObject));
	}

	[Fact]
	public void InputChangeCallbackMayTrimTheValue()
	{
		UIInput input = Add<UIInput>("Input");
		UILabel label = new GameObject("Label").AddComponent<UILabel>();
		label.transform.parent = input.transform;
		input.onChange.Add(new EventDelegate(() => { if (UIInput.current.value.Length > 4) UIInput.current.value = UIInput.current.value.Substring(0, 4); }));
		Assert.True(NGUIHost.SetValue(input.gameObject, "123456"));
		Assert.Equal("1234", input.value);
		Assert.Equal("1234", label.text);
		Assert.Null(UIInput.current);
		Assert.False(NGUIHost.SetValue(new GameObject("blank"), "x"));
		UISlider slider = Add<UISlider>("Slider");
		Assert.True(NGUIHost.SetValue(slider.gameObject, "0.25"));
		Assert.Equal(0.25f, slider.value);
	}

	[Fact]
	public void TweenRunsWithTheLoopAndRaisesFinished()
	{
		TweenPosition tween = Add<TweenPosition>("Dice");
		tween.enabled = false;
		tween.from = Vector3.zero;
		tween.to = new Vector3(10, 0, 0);
		tween.duration = 0.5f;
		int finished = 0;
		tween.AddOnFinished(() => finished++);
		tween.ResetToBeginning();
		tween.PlayForward();
		EngineHost.Frame(0.1f);
		Assert.InRange(tween.transform.localPosition.x, 1f, 9f);
		Assert.Equal(0, finished);
		for (int i = 0; i < 6; i++) EngineHost.Frame(0.1f);
		Assert.Equal(10f, tween.transform.localPosition.x);
		Assert.Equal(1, finished);
		Assert.False(tween.enabled);
		tween.ResetToBeginning();
		Assert.Equal(0f, tween.transform.localPosition.x);
	}

	[Fact]
	public void GridRepositionsAndPanelsSortByDepth()
	{
		UIGrid grid = Add<UIGrid>("Grid");
		grid.arrangement = UIGrid.Arrangement.Vertical;
		grid.cellHeight = 50;
		for (int i = 0; i < 3; i++) new GameObject("row" + i).transform.parent = grid.transform;
		grid.transform.GetChild(1).gameObject.SetActive(false);
		grid.repositionNow = true;
		EngineHost.Frame(0.02f);
		Assert.Equal(-50f, grid.transform.GetChild(2).localPosition.y);
		Assert.False(grid.enabled);
		UIPanel p1 = Add<UIPanel>("P1"), p2 = Add<UIPanel>("P2");
		p1.depth = 9; p2.depth = 4;
		Assert.Same(p1, UIPanel.list[UIPanel.list.Count - 1]);
	}

	[Fact]
	public void InventoryScriptsEquipAndSwap()
	{
		InvDatabase db = Add<InvDatabase>("Database");
		GameObject sword = new GameObject("SwordModel");
		db.items.Add(new InvBaseItem { id16 = 0, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 3, maxItemLevel = 5, attachment = sword });
		GameObject hero = new GameObject("Hero");
		hero.AddComponent<EquipItems>().itemIDs = new[] { 0 };
		GameObject hand = new GameObject("Hand");
		hand.transform.parent = hero.transform;
		hand.AddComponent<InvAttachmentPoint>().slot = InvBaseItem.Slot.Weapon;
		EngineHost.Frame(0.02f);
		InvEquipment eq = hero.GetComponent<InvEquipment>();
		InvGameItem item = eq.GetItem(InvBaseItem.Slot.Weapon);
		Assert.EndsWith(" Sword", item.name);
		Assert.InRange(item.itemLevel, 3, 5);
		Assert.Equal("SwordModel", hand.transform.GetChild(0).name.Replace("(Clone)", ""));

		Add<EquipRandomItem>("Random").equipment = eq;
		NGUIHost.Click(GameObject.Find("Random"));
		Assert.NotSame(item, eq.GetItem(InvBaseItem.Slot.Weapon));
		item = eq.GetItem(InvBaseItem.Slot.Weapon);

		UIItemStorage bag = Add<UIItemStorage>("Bag");
		UIEquipmentSlot weaponSlot = Add<UIEquipmentSlot>("WeaponSlot");
		weaponSlot.equipment = eq; weaponSlot.slot = InvBaseItem.Slot.Weapon;
		UIStorageSlot bagSlot = Add<UIStorageSlot>("BagSlot");
		bagSlot.storage = bag; bagSlot.slot = 2;
		bagSlot.label = bagSlot.gameObject.AddComponent<UILabel>();
		bagSlot.label.text = "empty";
		EngineHost.Frame(0.02f);
		NGUIHost.Click(weaponSlot.gameObject);
		Assert.Null(eq.GetItem(InvBaseItem.Slot.Weapon));
		NGUIHost.Click(bagSlot.gameObject);
		Assert.Same(item, bag.GetItem(2));
		EngineHost.Frame(0.02f);
		Assert.Equal(item.name, bagSlot.label.text);
		Assert.Equal(0, hand.transform.childCount); // the unequipped weapon left the attachment point
	}
}
