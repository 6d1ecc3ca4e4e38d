/*
 * Drives the served site end to end through Site. Each test signs in as a role, loads the report
 * page with a query string or posts the custom-report choice, and then checks the text of table
 * rows or whether a control id is present, against the sample data. Query starts from Site.AllKeys
 * and overwrites only the keys a filter names, so each case differs from the sign-in redirect in
 * those keys alone. LabRefs turns a page into its lab references in page order.
 */
using System.Text.RegularExpressions;

namespace ReportTests;

// Against db/sample-data.sql: CH-1001 (challan FAB/101, Released), CH-1002 (NWF/55, ReleasedAndPrinted),
// CH-1003 (FAB/117, only Tested).
public class ReportPageTests
{
    // The query string the sign-in page goes to, with the filter's keys set as it gives them.
    private static string Query(string filter) =>
        filter.Split('&').Aggregate(Site.AllKeys, (query, pair) => Regex.Replace(query, pair.Split('=')[0] + "=[^&]*", pair));

    /// <summary>
    /// Split(" | ") puts the label cell first, so index 1 is the reference itself.
    /// </summary>
    private static List<string> LabRefs(Site site) =>
        site.Rows().Where(row => row.StartsWith("Lab Ref.: | ")).Select(row => row.Split(" | ")[1]).ToList();

    [Fact]
    public async Task SignInLandsOnTheReportAndAWrongPasswordGetsTheMessage()
    {
        var site = await Site.SignIn("officer", "officer123");
        Assert.Equal("/ChemicalReport.aspx", site.Address!.AbsolutePath);
        Assert.NotEmpty(LabRefs(site));

        // SignIn builds a fresh Site, so the failed attempt carries no session from the first
        // sign-in.
        var wrong = await Site.SignIn("officer", "wrong");
        Assert.Equal("/frmLogin.aspx", wrong.Address!.AbsolutePath);
        Assert.Contains("Wrong user name or password.", wrong.Html);
    }

    [Fact]
    public async Task TheReportWithoutASessionRedirectsToTheLogin()
    {
        // A new Site has no session cookie, so nobody is signed in.
        var site = new Site();
        await site.Get("ChemicalReport.aspx?" + Site.AllKeys);
        Assert.Equal("/frmLogin.aspx", site.Address!.AbsolutePath);
    }

    [Fact]
    public async Task TheInternalReportShowsEveryChallanWithItsTests()
    {
        var site = await Site.SignIn("officer", "officer123");
        var rows = site.Rows();
        Assert.Contains("CONTOSO TEST LABS", rows);
        // Assert.Equal compares sequences, so the challans must appear in this order. Each row
        // below must match whole, with every cell trimmed and joined by " | ".
        Assert.Equal(new[] { "CH-1001", "CH-1002", "CH-1003" }, LabRefs(site));
        Assert.Contains("Lab Ref.: | CH-1001 | Date : | 05-Aug-2026", rows);
        Assert.Contains("Party's Name & Address : | Fabrikam Industries, Unit 5, Example Industrial Estate, Example City", rows);
        Assert.Contains("Sample Description : | Forged flange", rows);
        Assert.Contains("Ref : | FAB/101", rows);
        Assert.Contains("Chemical Analysis", rows);
        Assert.Contains("Test Method | Spark OES", rows);
        Assert.Contains("Chromium (Cr) | 17.20 | 17.35 | 16.500   To   18.500", rows);
        Assert.Contains("Remark : | Conforms", rows);
        Assert.Contains("Testing Personnel: | tester", rows);
    }

    [Fact]
    public async Task ChoosingTheCustomReportShowsTheCertificatesOfReleasedItems()
    {
        var site = await Site.SignIn("officer", "officer123");
        await site.ChooseCustomReport(Site.AllKeys);
        var rows = site.Rows();
        Assert.Contains("Certificate No: | CH-1001 | Date: | 06-Aug-2026", rows);
        Assert.Contains("Party's Name & Add. | Fabrikam Industries, Unit 5, Example Industrial Estate, Example City", rows);
        Assert.Contains("Challan No: | FAB/101 | Date: | 01-Aug-2026", rows);
        Assert.Contains("Specification: | EN 10222-5  Gr. 1.4404", rows);
        Assert.Contains("Chromium (Cr) | % | 17.20 | 17.35 | 16.500   To   18.500", rows);
        Assert.Contains("Certificate No: | CH-1002 | Date: | 13-Aug-2026", rows);
        // CH-1003 is only Tested, so the custom report gives it no certificate.
        Assert.DoesNotContain(rows, row => row.StartsWith("Certificate No: | CH-1003"));

        // The end date takes in the challans received during that day.
        await site.Get("ChemicalReport.aspx?" + Query("FromDate=10-Aug-2026&ToDate=10-Aug-2026"));
        // The Get comes first, so the hidden fields Post sends back belong to the narrowed page.
        // The post then targets the same query.
        await site.ChooseCustomReport(Query("FromDate=10-Aug-2026&ToDate=10-Aug-2026"));
        Assert.Contains("Certificate No: | CH-1002 | Date: | 13-Aug-2026", site.Rows());
    }

    /// <summary>
    /// The last three columns are the custom-report choice, the print button and a read-only
    /// remark, each expected for that role and filter.
    /// </summary>
    [Theory]
    [InlineData("officer", "officer123", "SampleNo=1003", true, false, false)]
    [InlineData("tester", "tester123", "SampleNo=1003", false, false, true)]
    [InlineData("staff", "staff123", "SampleNo=1001", true, true, true)]
    [InlineData("staff", "staff123", "FromDate=10-Aug-2026&ToDate=10-Aug-2026", true, true, true)]
    public async Task RolesSeeTheCustomChoiceThePrintButtonAndTheRemarkAsTheItemsAllow(
        string user, string password, string filter, bool customChoice, bool print, bool remarkReadOnly)
    {
        var site = await Site.SignIn(user, password);
        // Query("SampleNo=1003") yields
        // CustID=null&CustNm=null&SampleNo=1003&Status=All&FromDate=null&ToDate=null.
        await site.Get("ChemicalReport.aspx?" + Query(filter));
        // Shows only checks that an element with that id was rendered.
        Assert.Equal(customChoice, site.Shows("rdbtnCustomReport"));
        Assert.Equal(print, site.Shows("btnPrint"));
        // Any disabled attribute anywhere in the page makes this true, not only one on the remark.
        Assert.Equal(remarkReadOnly, site.Html.Contains("disabled=\"disabled\""));
    }

    /// <summary>
    /// Dates are accepted as dd-MMM-yyyy and as yyyy-MM-dd, and a key left at null does not narrow
    /// the report. Pending yields different challans for each role.
    /// </summary>
    [Theory]
    [InlineData("officer", "CustID=2", "CH-1002")]
    [InlineData("officer", "CustNm=Fab", "CH-1001 CH-1003")]
    [InlineData("officer", "SampleNo=1002", "CH-1002")]
    [InlineData("officer", "FromDate=01-Aug-2026&ToDate=10-Aug-2026", "CH-1001 CH-1002")]
    [InlineData("officer", "FromDate=2026-08-04", "CH-1002 CH-1003")]
    [InlineData("officer", "ToDate=2026-08-10", "CH-1001 CH-1002")]
    [InlineData("officer", "Status=Pending", "CH-1003")]
    [InlineData("tester", "Status=Pending", "CH-1001 CH-1003")]
    [InlineData("staff", "Status=Pending", "CH-1001")]
    [InlineData("officer", "SampleNo=none", "")]
    public async Task TheQueryStringNarrowsTheReport(string user, string filter, string labRefs)
    {
        // Each password here is the user name followed by "123".
        var site = await Site.SignIn(user, user + "123");
        await site.Get("ChemicalReport.aspx?" + Query(filter));
        Assert.Equal(labRefs, string.Join(" ", LabRefs(site)));
        // The empty-result message appears exactly when no lab reference is listed.
        Assert.Equal(labRefs == "", site.Html.Contains("No record found."));
    }

    [Fact]
    public async Task ResultsShowTheirLimitsMissingResultsAndRVOnlyForNumericTests()
    {
        var site = await Site.SignIn("officer", "officer123");
        await site.Get("ChemicalReport.aspx?" + Query("SampleNo=1001"));
        var rows = site.Rows();
        // A missing result prints -NA-, and a test without limits prints -- in the limit cell.
        Assert.Contains("Carbon (C) | 0.021 | 0.024 | 0.030 Max.", rows);
        Assert.Contains("Nickel (Ni) | 10.40 | -NA- | 10.000 Min.", rows);
        Assert.Contains("Molybdenum (Mo) | -NA- | -NA- | --", rows);
        // R/V heads the numeric table only; the other table's header ends in an empty cell.
        Assert.Contains("Lab Ref : -> | CH-1001-1 | CH-1001-2 | R/V", rows);
        Assert.Contains("Lab Ref : -> | CH-1001-1 | ", rows);
        Assert.Contains("Surface Condition | Free from defects | ", rows);

        await site.ChooseCustomReport(Query("SampleNo=1001"));
        rows = site.Rows();
        Assert.Contains("Carbon (C) | % | 0.021 | 0.024 | 0.030 Max.", rows);
        Assert.Contains("Nickel (Ni) | % | 10.40 | -NA- | 10.000 Min.", rows);
        Assert.Contains("Molybdenum (Mo) | % | -NA- | -NA- | --", rows);
        // The custom layout adds a unit column, so its header starts with an empty cell before the
        // references.
        Assert.Contains("Lab Ref : -> |  | CH-1001-1 | ", rows);
    }
}
