/*
 * Tests the password manager's forms and its PersonalDataHelper singleton, reaching private fields
 * and handlers through reflection. Tests share the one helper, and the constructor points its data
 * file into the temp folder before each test, so a save in one test writes the file the next one
 * loads. Person replaces the helper's whole person list with one user.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using PersonalPasswordManager;
using Xunit;

public class PasswordManagerTests
{
	// Keep the data file out of the test host's folder.
	public PasswordManagerTests()
	{
		Cfg(Helper);
	}

	private static PersonalDataHelper Cfg(PersonalDataHelper helper, string file = "PasswordManagerTests.xml")
	{
		// The optional file name lets a second helper use the same file, or, when empty, point at
		// the temp folder itself.
		typeof(PersonalDataHelper).GetField("m_strCfg", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(helper, Path.Combine(Path.GetTempPath(), file));
		return helper;
	}

	private static PersonalDataHelper Helper
	{
		get { return PersonalDataHelper.ZzPersonalDataHelper; }
	}

	private static T F<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	private static PersonData Person(string name, string pwd)
	{
		PersonData pd = new PersonData();
		pd.m_strName = name;
		pd.m_strPWD = pwd;
		pd.m_lstListItems = new List<PersonalDataItem>();
		Helper.m_tPersonData = new List<PersonData> { pd };
		return pd;
	}

	// Closes the modal dialog that the action opens, if any, and tells whether one opened.
	private static bool Dialog(System.Action action)
	{
		bool shown = false;
		// Ticks arrive only while a message loop runs, such as the one a modal dialog starts. An
		// action that opens no dialog therefore returns with shown still false.
		using(Timer timer = new Timer())
		{
			timer.Interval = 200;
			timer.Tick += delegate { foreach(Form f in Application.OpenForms) if(f.Modal) { shown = true; f.Close(); break; } };
			timer.Start();
			action();
		}
		return shown;
	}

	private static void DoubleClick(Form form)
	{
		F<ListView>(form, "listViewEx1").Items[0].Selected = true;
		// The first item is selected before the handler is invoked with a null sender and null
		// arguments.
		form.GetType().GetMethod("listViewEx1_MouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
	}

	[Fact]
	public void LoginAcceptsASavedUserTrimmedAndRefusesAWrongPassword()
	{
		Person("alice", "pw");
		Helper.SavePersonalData();
		Helper.LoadPersonalData();
		using(Login login = new Login())
		{
			// The spaces check that ZzName and ZzPWD are trimmed before Login compares them.
			F<TextBox>(login, "tbName").Text = " alice ";
			F<TextBox>(login, "tbPWD").Text = "pw ";
			Assert.True(Helper.Login(login.ZzName, login.ZzPWD));
			Assert.Equal("alice", Helper.m_tCurPersonData.m_strName);
			Assert.False(Helper.Login(login.ZzName, "wrong"));
		}
	}

	[Fact]
	public void SavedItemsLoadBackInANewHelper()
	{
		// Markup characters, quotes, non-ASCII text and an already-escaped entity must survive a
		// save and a load into a fresh helper.
		PersonData pd = Person("<b>&'\"", "密码|x");
		pd.m_lstListItems.Add(new PersonalDataItem { m_strTitle = "邮箱 <a href='x'>", m_strName = "a&amp;b", m_strPwd = "\"p\"", m_strPwd2 = "" });
		Helper.SavePersonalData();
		PersonalDataHelper helper = Cfg(new PersonalDataHelper());
		helper.LoadPersonalData();
		PersonalDataItem item = helper.m_tPersonData[0].m_lstListItems[0];
		Assert.Equal(new[] { "<b>&'\"", "密码|x" }, new[] { helper.m_tPersonData[0].m_strName, helper.m_tPersonData[0].m_strPWD });
		Assert.Equal(new[] { "邮箱 <a href='x'>", "a&amp;b", "\"p\"", "" }, new[] { item.m_strTitle, item.m_strName, item.m_strPwd, item.m_strPwd2 });
		// Saving to the bare temp-folder path fails, and the failure shows up as a modal dialog
		// rather than a thrown exception.
		Assert.True(Dialog(() => Cfg(new PersonalDataHelper(), "").SavePersonalData()));
	}

	[Fact]
	public void LoadLeavesACorruptFileAloneAndSkipsAPersonItCannotRead()
	{
		string file = F<string>(Helper, "m_strCfg");
		// A truncated document makes the load throw. A well-formed Person whose Property cannot be
		// read is skipped, and the save after it keeps dave.
		File.WriteAllText(file, "<Personal><Person Property='");
		Assert.Throws<XmlException>(() => Helper.LoadPersonalData());
		Person("dave", "pw");
		Helper.SavePersonalData();
		File.WriteAllText(file, File.ReadAllText(file).Replace("<Personal>", "<Personal><Person Property='bm90'/>"));
		Helper.LoadPersonalData();
		Helper.SavePersonalData();
		Helper.LoadPersonalData();
		Assert.True(Helper.Login("dave", "pw"));
	}

	[Fact]
	public void PersonManagerAddsAUserAndModifiesItsPasswordWithTheOriginal()
	{
		Helper.m_tPersonData = new List<PersonData>();
		using(PersonManager form = new PersonManager())
		{
			form.Show();
			F<TextBox>(form, "tbName").Text = "bob ";
			F<TextBox>(form, "tbSPWD").Text = "old";
			F<Button>(form, "btAdd").PerformClick();
			Assert.Equal("bob", Helper.m_tPersonData[0].m_strName);
			F<ListView>(form, "listViewEx1").Items[0].Selected = true;
			F<TextBox>(form, "tbSPWD").Text = "";
			// With the original-password box cleared, this key combination opens no modal dialog.
			Assert.False(Dialog(() => form.GetType().GetMethod("listViewEx1_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, new KeyEventArgs(Keys.F12 | Keys.Control | Keys.Alt | Keys.Shift) })));
			F<TextBox>(form, "tbSPWD").Text = "old";
			DoubleClick(form);
			F<TextBox>(form, "tbNPWD").Text = "new";
			F<Button>(form, "btModify").PerformClick();
			Helper.LoadPersonalData();
			Assert.True(Helper.Login("bob", "new"));
		}
	}

	[Fact]
	public void Form1AddsAndModifiesAnItemOfTheCurrentUser()
	{
		Helper.m_tCurPersonData = Person("carol", "pw");
		using(Form1 form = new Form1())
		{
			form.Show();
			F<Button>(form, "btAdd").PerformClick();
			// Clicking Add while the title and name are empty adds nothing.
			Assert.Empty(Helper.m_tCurPersonData.m_lstListItems);
			F<TextBox>(form, "tbTitle").Text = "银行";
			F<TextBox>(form, "tbName").Text = "c1";
			F<Button>(form, "btAdd").PerformClick();
			DoubleClick(form);
			F<TextBox>(form, "tbPWD").Text = "p2";
			F<Button>(form, "btModify").PerformClick();
			// Reloading from the file shows the change was saved, not only made in memory.
			Helper.LoadPersonalData();
			PersonalDataItem item = Helper.m_tPersonData[0].m_lstListItems[0];
			Assert.Equal(new[] { "银行", "c1", "p2" }, new[] { item.m_strTitle, item.m_strName, item.m_strPwd });
			Assert.Equal("c1", F<ListView>(form, "listViewEx1").Items[0].SubItems[1].Text);
		}
	}

	[Fact]
	public void EachAlgorithmDecryptsWhatItEncrypted()
	{
		// The same string is passed as both key arguments, and the text mixes non-ASCII, markup
		// and a line break.
		string s = "密码 p@ss&<1>\r\n第二行", k = "ENCRYPTION_KEY_PLACEHOLDER";
		Assert.Equal(s, ZzCryptographyHelper.DESCryptographyDecrypt(ZzCryptographyHelper.DESCryptographyEncrypt(s, k, k), k, k));
		Assert.Equal(s, ZzCryptographyHelper.RC2CryptographyDecrypt(ZzCryptographyHelper.RC2CryptographyEncrypt(s, k, k), k, k));
		Assert.Equal(s, ZzCryptographyHelper.TripleDESCryptographyDecrypt(ZzCryptographyHelper.TripleDESCryptographyEncrypt(s, k, k), k, k));
		Assert.Equal(s, ZzCryptographyHelper.RijndaelCryptographyDecrypt(ZzCryptographyHelper.RijndaelCryptographyEncrypt(s, k, k), k, k));
	}
}
