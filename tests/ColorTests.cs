/*
 * Checks the skin colour pickers on the profile panel, opened after entering a map, and the
 * ColorPickerDemo level. A palette click must colour the swatch, the preview and the account skin
 * string, the hide toggle must write its flag into that string, and the demo pickers must draw in
 * order.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ColorTests : GameTest
{
	public ColorTests()
	{
		EnterMap();
		Run("call PanelProfil PanelProfil.ShowMe");
	}

	[Fact]
	public void PaletteClickColoursTheSwatchAndTheSkin()
	{
		Color tInitial = Get<Image>("ButtonColorPicker1/UIImage").color;
		Assert.Equal(0.5450981f, tInitial.g, 5);
		Assert.True(Get<Toggle>("ButtonColorPicker1/UIToggle").isOn);
		Run("click ButtonColorPicker0", "click PanelColorSelect/ButtonColorGreen");
		Assert.Equal(new Color(0, 1, 0), Get<Image>("ButtonColorPicker0/UIImage").color);
		Assert.Equal(new Color(0, 1, 0), Get<Image>("PanelColorSelect/UIImagePreview").color);
		// The skin string holds +-separated groups after the character name; the first now carries
		// the green as 0_1_0, and the next still holds picker 1's initial colour.
		Assert.StartsWith("1|SkinCharacter_CandyRabbit|1_0_1_0_False+2_0_0.5450981_0.6431373_False+", AccountManager.GetInstance().skin);
	}

	[Fact]
	public void ToggleOffHidesTheGroup()
	{
		Run("toggle ButtonColorPicker2/UIToggle off");
		// Toggling off sets group 5's trailing flag to True; SetIsHidden(false) writes False
		// again.
		Assert.Contains("+5_0.1098039_0.6156863_1_True+", AccountManager.GetInstance().skin);
		ButtonColorPicker tPicker = Get<ButtonColorPicker>("ButtonColorPicker2");
		tPicker.SetIsHidden(false);
		Assert.Contains("+5_0.1098039_0.6156863_1_False+", AccountManager.GetInstance().skin);
		tPicker.SetHideShowToggle(false);
		Assert.False(tPicker.IsHideShowToggleActive());
	}

	[Fact]
	public void PickersDrawOnceHighestOrderFirst()
	{
		Run("call Application.LoadLevel ColorPickerDemo");
		// Only the tail is checked: ColorPicker3, 2 then 1, with carriage returns removed so line
		// endings match.
		Assert.EndsWith("[gui] ColorPicker ColorPicker3\n[gui] ColorPicker ColorPicker2\n[gui] ColorPicker ColorPicker1\n", Output("wait 0.02").Replace("\r", ""));
	}

	[Fact]
	public void DemoPrintsItsCreditsAndTheCaretMovesUp()
	{
		string tOutput = Output("call Application.LoadLevel ColorPickerDemo");
		Assert.Contains("[gui] Copyright", tOutput);
		Assert.Contains("[gui] Website", tOutput);
		Game.Start();
		Assert.Equal(1.2f, Get<Text>("PanelLogin/UIInputFieldUsername/Text").rectTransform.pivot.y);
	}
}
