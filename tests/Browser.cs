// Drives the served site as a browser does: keeps the session cookie and posts each form back with its fields.
using System.Net;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;

namespace galdevio.Tests;

public class Browser
{
	public static readonly string Root = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORT") ?? "8080") + "/galdevio/";
	/// <summary>
	/// Each Browser has its own cookie container and so its own session; the handler follows
	/// redirects, which is why Take records the final URL.
	/// </summary>
	private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
	/// <summary>
	/// These hold the last response's text, final URL, message and raw bytes, and Submit, Fields
	/// and Alerts all work on that latest page.
	/// </summary>
	public string Html = "";
	public Uri Url = new Uri(Root);
	public HttpResponseMessage Response;
	public byte[] Body;

	/// <summary>
	/// The Browser is returned even when the login is refused, so callers check Url or Alerts.
	/// </summary>
	public static Browser Login(string user, string password)
	{
		Browser b = new Browser();
		b.Open("default.aspx");
		b.Submit("btn_ok", new() { ["tb_user"] = user, ["tb_password"] = password });
		return b;
	}

	public string Open(string path)
	{
		// The path resolves against Root, so a leading slash would resolve from the host root
		// instead; .Result blocks until the response arrives.
		return Take(client.GetAsync(new Uri(new Uri(Root), path)).Result);
	}

	/// <summary>
	/// Gives the argument of each alert('…') in the page, window.alert included, with backslash
	/// escapes kept as written: alert('a\'b') gives a\'b.
	/// </summary>
	public string[] Alerts => Regex.Matches(Html, @"alert\('((?:[^'\\]|\\.)*)'\)").Select(m => m.Groups[1].Value).ToArray();

	// The form's fields as the browser would post them, with the changes, the clicked button or the control that
	// posts back by script (__EVENTTARGET), and a file for the file field.
	public string Submit(string button, Dictionary<string, string> changes = null, string target = null, string fileField = null, string fileName = null, byte[] file = null)
	{
		// Changes overwrite or add fields, so callers can also post __EVENTARGUMENT or an image
		// button's .x and .y.
		Dictionary<string, string> fields = Fields();
		foreach (var change in changes ?? new())
			fields[change.Key] = change.Value;
		// The button is posted with the placeholder x, and the tests rely on its name alone
		// marking it as clicked.
		if (button != null)
			fields[button] = "x";
		if (target != null)
			fields["__EVENTTARGET"] = target;
		// The action comes from the first form tag, is HTML-decoded because &amp; may appear, and
		// is resolved against the current URL in case it is relative.
		Uri action = new Uri(Url, WebUtility.HtmlDecode(Attr(Regex.Match(Html, "<form\\b[^>]*>").Value, "action")));
		HttpContent content;
		// Without a file the fields are URL-encoded; with one, each field becomes a multipart
		// part, and the file part goes last with an empty body if no bytes are given.
		if (fileField == null)
			content = new FormUrlEncodedContent(fields);
		else
		{
			MultipartFormDataContent multipart = new MultipartFormDataContent();
			foreach (var field in fields)
				multipart.Add(new StringContent(field.Value), field.Key);
			multipart.Add(new ByteArrayContent(file ?? new byte[0]), fileField, fileName ?? "");
			content = multipart;
		}
		return Take(client.PostAsync(action, content).Result);
	}

	/// <summary>
	/// Rebuilds the post data from Html: named inputs with their values and the chosen option of
	/// each select; buttons and file inputs are left out because Submit adds the clicked one.
	/// </summary>
	public Dictionary<string, string> Fields()
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		foreach (Match m in Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
		{
			string type = Attr(m.Value, "type") ?? "text", name = Attr(m.Value, "name");
			// An unchecked box or radio is skipped; the checked test is a plain substring match on
			// the tag.
			if (name == null || type is "submit" or "button" or "image" or "file" || (type is "checkbox" or "radio" && !m.Value.Contains("checked")))
				continue;
			// A checked box with no value posts on, and any other missing value posts empty.
			fields[name] = WebUtility.HtmlDecode(Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : ""));
		}
		foreach (Match m in Regex.Matches(Html, @"<select\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
		{
			var options = Regex.Matches(m.Groups[2].Value, @"<option\b[^>]*>").ToList();
			// A selected option wins; otherwise a drop-down falls back to its first option, while
			// a select with a size attribute posts nothing.
			Match chosen = options.FirstOrDefault(o => o.Value.Contains("selected")) ?? (m.Groups[1].Value.Contains("size=") ? null : options.FirstOrDefault());
			if (chosen != null)
				fields[Attr(m.Groups[1].Value, "name")] = WebUtility.HtmlDecode(Attr(chosen.Value, "value"));
		}
		return fields;
	}

	public static string Attr(string tag, string name)
	{
		// Only quoted values match, and the whitespace before the name stops it from matching the
		// tail of a longer name such as data-name; for <a href='x.aspx'> and href this gives
		// x.aspx, and a missing or unquoted attribute gives null.
		Match m = Regex.Match(tag, @"\s" + name + @"=(['""])(.*?)\1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		return m.Success ? m.Groups[2].Value : null;
	}

	private string Take(HttpResponseMessage response)
	{
		Response = response;
		// This is the URI after any redirects, which the tests use to see where a login landed.
		Url = response.RequestMessage.RequestUri;
		Body = response.Content.ReadAsByteArrayAsync().Result;
		// The bytes are kept for downloads, and the text is decoded as UTF-8 whatever charset the
		// response declares.
		return Html = System.Text.Encoding.UTF8.GetString(Body);
	}

	// A workbook with the rows in Sheet1, as the payroll and import pages read it.
	public static byte[] Workbook(params string[][] rows)
	{
		// HSSFWorkbook writes the .xls format, and every cell is set as a string.
		HSSFWorkbook book = new HSSFWorkbook();
		var sheet = book.CreateSheet("Sheet1");
		for (int r = 0; r < rows.Length; r++)
		{
			var row = sheet.CreateRow(r);
			for (int c = 0; c < rows[r].Length; c++)
				row.CreateCell(c).SetCellValue(rows[r][c]);
		}
		MemoryStream stream = new MemoryStream();
		book.Write(stream);
		return stream.ToArray();
	}

	public static string Unique(string prefix)
	{
		// Six hex characters of a new GUID keep names apart across runs, so 部门 becomes something
		// like 部门3f9a0c.
		return prefix + Guid.NewGuid().ToString("N").Substring(0, 6);
	}

	// The index the tree gives the node showing this text.
	public static string Node(string html, string text)
	{
		// Matches the link the stub tree renders, whose onclick passes the hidden field's id and
		// the dotted index; the text must end right at <, so 部门 doesn't match 部门x, and no match
		// gives an empty string.
		return Regex.Match(html, @"tvSelect\(this,'\w+','([\d.]+)'\)""[^>]*>" + Regex.Escape(text) + "<").Groups[1].Value;
	}

	// Opens the dialog that a page's script opens from its url string, through showModal.
	public static void Dialog(Browser b, string page)
	{
		// The showModal page holds an iframe whose src is the real dialog, and that dialog is
		// opened last so the Browser ends on its form.
		string url = Regex.Match(page, @"openModal\('(\.\./showModal\.aspx[^']+)'").Groups[1].Value;
		// PathAndQuery already holds /galdevio/, and its leading slash resolves from the host
		// root, so Open reaches the same page.
		string frame = b.Open(new Uri(b.Url, url).PathAndQuery);
		b.Open(new Uri(b.Url, WebUtility.HtmlDecode(Attr(Regex.Match(frame, "<iframe[^>]*>").Value, "src"))).PathAndQuery);
	}

	public static string AddDepartment(Browser b, string name, string parentName = "总公司")
	{
		b.Open("aspx/sys/department.aspx");
		// The parent is chosen by posting its tree index under tvDept.
		Dialog(b, b.Submit("btnAdd", new() { ["tvDept"] = Node(b.Html, parentName) }));
		b.Submit("btnsave", new() { ["tbDeptName"] = name });
		// The id is read from the new name's link on a fresh tree, and it is empty when no link
		// matches, for example after a refused save.
		return Regex.Match(b.Open("aspx/sys/department.aspx"), @"deptid=(\d+)&amp;deptname=" + name + "'").Groups[1].Value;
	}

	public static void AddPerson(Browser b, string deptId, string perId, string name, string pwd = "123")
	{
		b.Open("aspx/sys/person_list.aspx?deptid=" + deptId);
		Dialog(b, b.Submit("Pager1$btn_add"));
		// Phone and mobile are built from the id as tel+id and m+id, which the people search tests
		// look for.
		b.Submit("bnt_Save", new() { ["txtUserid"] = perId, ["txtUserName"] = name, ["txtPwd"] = pwd, ["txttel"] = "tel" + perId, ["txtmobile"] = "m" + perId });
	}
}
