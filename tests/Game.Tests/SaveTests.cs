/*
 * Exercises the save store directly. Values written through its setters are read back, also after
 * Restart, and unknown keys fall back to -1 or to the default passed in.
 */
using System.Linq;
using Xunit;

public class SaveTests : GameTest
{
	static SQLManager Save { get { return SQLManager.GetInstance(); } }

	[Fact]
	public void PuzzleStateAndInventoryReadBackAfterTheGameIsStartedAgain()
	{
		Save.SaveOverGuiZi(2, 3, 1, 5);
		Save.ChangeGuiZiState("gz", 2, 3, true);
		// The last argument sets the uses. Three uses minus the one spent below leaves the count
		// of 2 read after the restart.
		Save.AddItem("key", 1, 3);
		Save.AddItem("cup");
		Save.AddItem("note");
		Assert.True(Save.UseItem("key"));

		Restart();
		Assert.Equal(5, Save.GetOverGuiZi(2, 3, 1));
		Assert.Equal(1, Save.GetGuiZiState("gz", 2, 3));
		Assert.Equal(new[] { "key", "cup", "note" }, Save.GetInventory().Cast<string>());
		Assert.Equal(2, Save.GetItemCount("key"));
	}

	[Fact]
	public void UnknownKeysReadAsMinusOneAndOpenStateFallsBackToItsDefault()
	{
		Assert.Equal("-1", Save.GetDataByKey("_none", 1, 1, 1));
		Assert.Equal(-1, Save.GetOverGuiZi(1, 1, 1));
		Assert.Equal(-1, Save.GetGuiZiState("none", 1, 1));
		Assert.False(Save.GetGetItemState("none", 1));
		Assert.True(Save.GetOPState("door", 1, 2, true));
		Save.ChangeOPState("door", 1, 2, false);
		Assert.False(Save.GetOPState("door", 1, 2, true));
		// A stored value containing a bar reads back as the part before it, so "a|b" gives "a".
		Save.SaveDataByKey("_text", 1, 2, 3, "a|b");
		Assert.Equal("a", Save.GetDataByKey("_text", 1, 2, 3));
	}

	[Fact]
	public void ItemsAreUsedUpOneUseAtATime()
	{
		Save.AddItem("key", 1, 2);
		Save.AddItem("cup");
		Assert.True(Save.UseItem("key"));
		Assert.Equal(1, Save.GetItemCount("key"));
		Assert.True(Save.UseItem("key"));
		Assert.True(Save.UseItem("cup"));
		// An item added without counts has a single use, so a second use of cup fails.
		Assert.False(Save.UseItem("cup"));
		Assert.Empty(Save.GetInventory());
		Assert.Equal(0, Save.GetItemCount("key"));
	}

	[Fact]
	public void OpenAndDontOpenListsMoveANameBetweenThemWithoutRepeats()
	{
		// The adders take the two numbers in the opposite order from the getters: (5, 1) here, (1,
		// 5) in the reads. Adding "3" a second time changes nothing.
		Save.addCanOpenName("3", 5, 1);
		Save.addCanOpenName("4", 5, 1);
		Save.addCanOpenName("3", 5, 1);
		Assert.Equal("3,4", Save.GetAllCanOpenName(1, 5));
		Assert.Equal("-1", Save.GetAllDontCanOpenName(1, 5));
		Save.addDontCanOpenName("3", 5, 1);
		Assert.Equal("4", Save.GetAllCanOpenName(1, 5));
		Assert.Equal("3", Save.GetAllDontCanOpenName(1, 5));
		Save.addCanOpenName("3", 5, 1);
		Assert.Equal("4,3", Save.GetAllCanOpenName(1, 5));
		// A list that has held a name and lost it reads as an empty string, not the "-1" of a list
		// never written.
		Assert.Equal("", Save.GetAllDontCanOpenName(1, 5));
	}

	[Fact]
	public void ClearingALevelKeepsTheOthers()
	{
		Save.SaveOverGuiZi(1, 2, 1, 1);
		Save.SaveOverGuiZi(3, 2, 1, 1);
		// DeleAllData matches the first argument of SaveOverGuiZi, so only the entry saved with 1
		// is removed.
		Save.DeleAllData(1);
		Assert.Equal(-1, Save.GetOverGuiZi(1, 2, 1));
		Assert.Equal(1, Save.GetOverGuiZi(3, 2, 1));
		Save.DeleAll();
		Assert.Equal(-1, Save.GetOverGuiZi(3, 2, 1));
	}
}
