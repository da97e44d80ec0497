/*
 * Checks the VK features by driving a GameTest session against in-memory VkServer, ScoreServer and
 * EngineHost stores. Each test starts the game, presses UI handlers through Player, and then
 * checks which objects are shown, the screen texts, the server stores, the log, and that
 * EngineHost.errors stays empty. Russian language is what brings up the VK panels. Sign-in state
 * is read directly from the VK API instance.
 */
using System;
using System.Linq;
using com.playGenesis.VkUnityPlugin;
using UnityEngine;
using Xunit;

public class VkTests : GameTest
{
	/// <summary>
	/// This is the id of the signed-in user and is used as the key into ScoreServer.scores.
	/// </summary>
	const string Me = "100001";

	void StartRussian()
	{
		EngineHost.language = SystemLanguage.Russian;
		Start();
	}

	static bool SignedIn { get { return VkApi.VkApiInstance.IsUserLoggedIn; } }
	/// <summary>
	/// Cards are sorted by CardNumber, so index 0 is always the first card still on screen.
	/// </summary>
	static InviteLogic[] Cards() { return EngineHost.scene.Select(g => g.GetComponent<InviteLogic>()).Where(c => c != null).OrderBy(c => c.CardNumber).ToArray(); }

	[Fact]
	public void LoginMotivationHidesTheMenuUntilHideOrLogin()
	{
		StartRussian();
		Assert.True(Shown("VkLoginMotivationPanel"));
		Assert.False(Shown("Play"));
		Player.Press("LoginMotivation", "Hide");
		Assert.False(Shown("VkLoginMotivationPanel"));
		Assert.True(Shown("Play") && Shown("VkFriends") && Shown("VkGroups") && Shown("VkMain"));
		Assert.False(SignedIn);
		Player.Press("LoginMotivation", "Login");
		Assert.True(SignedIn);
		Assert.Equal("Иван Петров", Text("UserName"));
		Assert.Empty(EngineHost.errors);
		new VkTests(); // a new app run, in English: no panel, no VK items
		Start();
		Assert.True(Shown("Play"));
		Assert.False(Shown("VkLoginMotivationPanel") || Shown("VkFriends") || Shown("VkGroups") || Shown("VkMain"));
	}

	[Fact]
	public void LoginAndLogoutButtonsAndTheLoginWindow()
	{
		StartRussian();
		Player.Press("LoginMotivation", "Hide");
		Player.Press("CancelButton", "CloseWindow");
		Assert.False(Shown("VkLoginWindow"));
		Player.Find("VkLoginWindow").SetActive(true);
		Player.Frame();
		Assert.True(Shown("VkLoginWindow"));
		Player.Press("LoginButton", "onLogin");
		Assert.True(SignedIn);
		Assert.False(Shown("VkLoginWindow"));
		Assert.Equal("Иван Петров", Text("UserName"));
		// The logout button toggles sign-in: the first press logs out and shows the guest name,
		// and the second press signs back in.
		Player.Press("LogoutButton", "onClick");
		Assert.False(SignedIn);
		Assert.Equal("Гость", Text("UserName"));
		Player.Press("LogoutButton", "onClick");
		Assert.True(SignedIn);
		Assert.Equal("Иван Петров", Text("UserName"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void SignInSendsTheRecordGivesTheBonusOnceRestoresAndSendsNewRecords()
	{
		// A local record of 3 exists before sign-in, so sign-in has something to send.
		PlayerPrefs.SetInt("total", 3);
		PlayerPrefs.SetInt("bax", 2);
		StartRussian();
		Player.Press("LoginMotivation", "Login");
		Player.Frame();
		Assert.Equal("Иван Петров", Text("UserName"));
		Assert.True(Shown("CurrentUserPanel") && Shown("Repost"));
		Assert.Equal(3, ScoreServer.scores[Me]);
		// The stored needbonus flag and the 5000 money show that the first sign-in gave the bonus.
		Assert.Equal("1", VkServer.storage["needbonus"]);
		Assert.Equal("5000", Text("VkApples"));
		Assert.Equal(5000, Db.f_Get_Money());

		Player.Press("GroupsPanel", "Show");
		Go("GoToStart");
		for (int i = 0; i < 2; i++) { Player.Wait(3); Player.Press("Controls", "ClickMyBax"); }
		Player.Back();
		Assert.True(Db.f_Get_Total() > 3);
		Assert.Equal(Db.f_Get_Total(), ScoreServer.scores[Me]);
		Go("ExitGame");
		Assert.False(Shown("GroupsPanel"));
		Assert.True(Shown("CurrentUserPanel"));

		// Signed in again: no second bonus; the record is sent where the server has none, else restored.
		Action signInAgain = () => { Player.Press("LogoutButton", "onClick"); Player.Press("LogoutButton", "onClick"); Player.Frame(); };
		int money = Db.f_Get_Money(), record = Db.f_Get_Total();
		// With the server's scores empty, the local record is sent again, and the money stays the
		// same because the bonus is not given a second time.
		ScoreServer.scores.Clear();
		signInAgain();
		Assert.Equal(record, ScoreServer.scores[Me]);
		Assert.Equal(money, Db.f_Get_Money());
		// A server score of 500 replaces the local record on sign-in.
		ScoreServer.scores[Me] = 500;
		signInAgain();
		Assert.Equal(500, Db.f_Get_Total());
		Assert.Equal("500", Text("VkScore"));
		Assert.Empty(EngineHost.errors);

		// The scene loaded again: only the new controller hears a new record or the way back to the menu.
		Player.Press("GroupsPanel", "Show");
		PlayerPrefs.SetInt("total", 0);
		PlayerPrefs.SetInt("bax", 1);
		ScoreServer.scores.Clear();
		Start();
		EngineHost.log.Clear();
		Go("GoToStart");
		Player.Wait(3);
		Player.Press("Controls", "ClickMyBax");
		Player.Back();
		// After Start loads the scene again, a new record is logged exactly once, so the earlier
		// controller no longer reacts.
		Assert.Single(EngineHost.log, l => l.StartsWith("New Record"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void GroupButtonsJoinThenOpenTheGroupPage()
	{
		StartRussian();
		Player.Press("LoginMotivation", "Hide");
		Player.Press("GroupsPanel", "Show");
		Player.Press("GroupsPanel", "OnFrButtonClick");
		// Without sign-in, the join button joins nothing, and its label stays on the join text.
		Assert.Empty(VkServer.groups);
		Assert.Equal("ВСТУПИТЬ", Text("FruitGroupText"));

		Player.Press("LoginButton", "onLogin");
		Player.Press("GroupsPanel", "OnFrButtonClick");
		Player.Press("GroupsPanel", "OnVkGamesButtonClick");
		// After sign-in, each button joins its own group.
		Assert.Equal(new long[] { 78616012, 121448288 }, VkServer.groups.OrderBy(g => g));
		Assert.Equal("ОТКРЫТЬ", Text("FruitGroupText"));
		Assert.Equal("ОТКРЫТЬ", Text("VkGamesText"));
		Assert.False(Logged("open URL"));
		Player.Press("GroupsPanel", "OnFrButtonClick");
		Player.Press("GroupsPanel", "OnVkGamesButtonClick");
		// A second press on either button opens the group page instead of joining, so the group
		// count stays at 2.
		Assert.True(Logged("open URL http://vk.com/public121448288"));
		Assert.True(Logged("open URL https://vk.com/vkgames"));
		Assert.Equal(2, VkServer.groups.Count);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void InviteRemovesTheFriendsCardAndTheCardsOtherButtons()
	{
		StartRussian();
		Player.Press("LoginMotivation", "Login");
		Player.Press("VkFriends", "OpenPanel");
		Assert.True(Shown("FriendInviteDialog"));
		Assert.Equal(new[] { "Мария", "Алексей", "Ольга" }, Cards().Select(c => c.friend.first_name));
		Assert.All(Cards(), c => Assert.Equal("unknownUser", c.image.sprite.name));

		Player.Press("FriendCard", "Invite");
		// Inviting sends an invite request for the first friend's id and removes that friend's
		// card.
		Assert.Equal("100002", VkServer.sentRequests[0]["user_id"]);
		Assert.Equal("invite", VkServer.sentRequests[0]["type"]);
		Assert.Equal(new[] { "Алексей", "Ольга" }, Cards().Select(c => c.friend.first_name));

		Player.Press("FriendCard", "SendNotificationToAdmin");
		Assert.Equal("request", VkServer.sentRequests[1]["type"]);
		Assert.True(Logged("VK: {\"response\":2}"));

		InviteLogic card = Cards()[0];
		Texture2D photo = new Texture2D(200, 200);
		card.image.sprite = new Sprite { name = "photo", texture = photo };
		// ResetTexture puts the unknownUser sprite back and destroys the photo texture, so Unity's
		// equality reports it as null.
		Player.Press("FriendCard", "ResetTexture");
		Assert.Equal("unknownUser", card.image.sprite.name);
		Assert.True(photo == null);

		Player.Press("LogoutButton", "onClick");
		// Once signed out, the notification fails with VK error 5 and no request is recorded.
		Player.Press("FriendCard", "SendNotificationToAdmin");
		Assert.True(Logged("VK error 5"));
		Assert.Equal(2, VkServer.sentRequests.Count);
		Assert.Empty(EngineHost.errors);
	}

	// A saved token: the score server's error or odd answer restores nothing; a VK error logs out.
	[Fact]
	public void ServerErrorsRestoreNothingAndAVkErrorLogsOut()
	{
		// This lambda simulates a new app run with a saved token valid for one day and a local
		// record of 3.
		Action<string, string> startWith = (token, id) =>
		{
			new VkTests(); // a new app run: the test base's fresh state
			PlayerPrefs.SetInt("total", 3);
			new VKToken { access_token = token, user_id = id, expiry = DateTime.UtcNow.AddDays(1) }.Save();
			StartRussian();
			Player.Wait(0.05f);
		};
		// With an empty user id, the name still loads, but no score is sent and no bonus is given.
		startWith("vk-stand-in-token-" + Me, "");
		Assert.Equal("Иван Петров", Text("UserName"));
		Assert.Empty(ScoreServer.scores);
		Assert.Equal("", Text("VkApples"));
		Assert.False(VkServer.storage.ContainsKey("needbonus") || Logged("Bad data"));

		// A user id with text appended makes the score reply unusable, so the local total stays at
		// 3.
		startWith("vk-stand-in-token-" + Me, "7&method=put&score=9");
		Assert.True(Logged("Bad data from server"));
		Assert.Equal(3, Db.f_Get_Total());
		Assert.Equal("", Text("VkScore"));

		// A revoked token causes a sign-out, deletes the saved token and leaves the user name
		// empty.
		startWith("revoked", Me);
		Assert.True(Logged("Error: User authorization failed"));
		Assert.False(SignedIn);
		Assert.False(PlayerPrefs.HasKey("vk_access_token"));
		Assert.Equal("", Text("UserName"));
		Assert.Empty(EngineHost.errors);
	}
}
