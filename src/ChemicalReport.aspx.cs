/*
 * Builds printable per-item test reports for every challan that matches the query-string filters
 * and the signed-in user's role, and appends them as nested HTML tables to divCustom. Page_Load
 * copies the filters into instance fields, checks the session, calls checkTestedStatus to decide
 * which controls are visible, and on first load runs InternalReport. InternalReport and
 * CustomReport build the same filtered challan query, then call BindReport or
 * BindSampleCustomReport once per challan id. Those binders call the get* helpers for each item,
 * test type and parameter. Every database call goes through the one shared dbobj.dbManager, which
 * must be opened, parameterised, executed and closed strictly in sequence.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;

/// <summary>
/// The filter fields are filled in Page_Load, so every report method must run after Page_Load in
/// the same request. ASP.NET creates a new page instance per request, so nothing carries over
/// between requests except what the controls keep themselves.
/// </summary>
public class MasterForms_ChemicalReport : System.Web.UI.Page
{
    /// <summary>
    /// Checked state of this button decides whether the first, non-postback load builds the
    /// internal report automatically.
    /// </summary>
    protected RadioButton rdbtninternalReport;
    /// <summary>
    /// Only this button and btnPrint have their visibility driven by role and tested status.
    /// Page_Load sets both, and BindReport sets btnPrint again from Testedflag.
    /// </summary>
    protected RadioButton rdbtnCustomReport;
    /// <summary>
    /// Hidden on first load, shown by InternalReport or CustomReport only when their challan query
    /// returns a table with zero rows.
    /// </summary>
    protected Label lblMsg;
    /// <summary>
    /// Container for every generated report table, page-break spacer and footer. Tables are
    /// appended in challan order, then item order, and are added in code, so a later postback does
    /// not recreate them unless a handler binds again.
    /// </summary>
    protected HtmlGenericControl divCustom;
    protected Button btnPrint;
    protected HtmlForm form1;

    /// <summary>
    /// Single data-access object shared by all methods. Each call sequence is Open, then
    /// CreateParameters(n), then AddParameters by index 0..n-1, then Execute, with output values
    /// read from Parameters[i] before Close and Dispose. Another helper opens the same manager
    /// again afterwards, so calls must never be interleaved.
    /// </summary>
    private  AccessDB dbobj = new AccessDB();
    /// <summary>
    /// Filter values taken from the query string with apostrophes doubled. An empty string means
    /// the filter is not applied by the query builders.
    /// </summary>
    private string sampleno = "";
    private string status = "";
    private string fromdate = "";
    private string todate = "";
    /// <summary>
    /// Set to true by BindReport when any item row it binds has Status "Tested". As an instance
    /// field it accumulates across every challan bound in the request, and BindReport uses it to
    /// hide btnPrint.
    /// </summary>
    private bool Testedflag = false;
    /// <summary>
    /// Customer-name filter, matched as a substring of CustNm with LIKE '%...%'.
    /// </summary>
    private string strCustnm = "";
    /// <summary>
    /// 0 is the "no customer filter" sentinel. Every query builder skips the CustID clause when
    /// custid is 0.
    /// </summary>
    private int custid;
 
    protected void Page_Load(object sender, EventArgs e)
    {
                // Each filter is taken only when it is neither empty nor the literal text "null".
                // Anything else leaves the field at its no-filter value.
                if (Convert.ToString(Request.QueryString["CustID"]) != "" && Convert.ToString(Request.QueryString["CustID"]) != "null")
                     {
                        // Convert.ToInt32 throws FormatException on non-numeric text, so a
                        // malformed CustID fails the request instead of being ignored. Because the
                        // value is an int, it is appended to SQL unquoted without escaping.
                        custid = Convert.ToInt32(Request.QueryString["CustID"]);

                    }
                else
                {
                    // Writing 00 is just the integer 0, the sentinel that removes the customer
                    // clause from every query.
                    custid = 00;
                }

                if (Convert.ToString(Request.QueryString["CustNm"]) != "null" && Convert.ToString(Request.QueryString["CustNm"]) != "")
                {
                    // String filters are escaped here once, because every builder pastes them
                    // inside single-quoted SQL literals. For example, a name containing it's
                    // becomes it''s, which SQL reads back as one apostrophe.
                    strCustnm = EscapeSqlText(Convert.ToString(Request.QueryString["CustNm"]));
                }
                else
                {
                    strCustnm = "";
                }

                if (Convert.ToString(Request.QueryString["SampleNo"]) != "" && Convert.ToString(Request.QueryString["SampleNo"]) != "null")
                {
                    sampleno = EscapeSqlText(Convert.ToString(Request.QueryString["SampleNo"]));

                }
                else
                {
                    sampleno = "";
                }

                if (Convert.ToString(Request.QueryString["Status"]) != "" && Convert.ToString(Request.QueryString["Status"]) != "null")
                {
                    status = EscapeSqlText(Convert.ToString(Request.QueryString["Status"]));

                }
                else
                {
                    status = "";
                }

                // There is no else branch for either date. The fields start as empty strings,
                // which the builders read as "no lower bound" and "no upper bound".
                if (Convert.ToString(Request.QueryString["FromDate"]) != "" && Convert.ToString(Request.QueryString["FromDate"]) != "null")
                {
                    fromdate = EscapeSqlText(Convert.ToString(Request.QueryString["FromDate"]));

                }

                if (Convert.ToString(Request.QueryString["ToDate"]) != "" && Convert.ToString(Request.QueryString["ToDate"]) != "null")
                {
                    // ToDate is later parsed with Convert.ToDateTime under the server's current
                    // culture, so text that culture cannot parse throws when a query is built.
                    todate = EscapeSqlText(Convert.ToString(Request.QueryString["ToDate"]));

                }

        // Runs after the filters are read but before any query. Response.Redirect with one
        // argument ends the response, so a request with no UserId or UserRole in session never
        // reaches checkTestedStatus or the report builders.
        if (Session.Count == 0 || Session["UserId"] == null || Session["UserRole"] == null)
            Response.Redirect("~/frmLogin.aspx");

        // Runs on every request, postbacks included, using the same filters as the reports. It
        // returns true when any matching item is Released or ReleasedAndPrinted, and that result
        // drives the visibility rules below.
        bool testedstatus=checkTestedStatus();

        // Roles outside these three skip this block, so the controls keep whatever visibility the
        // markup gives them. For example, an Office Staff user with no released item loses both
        // the custom-report button and the print button.
        if (Convert.ToString(Session["UserRole"]) == "Reviewing Officer" || Convert.ToString(Session["UserRole"]) == "Office Staff" || Convert.ToString(Session["UserRole"]) == "Testing Personnel")
        {
            // With at least one released item, all three roles get the custom-report option. The
            // two inner checks together cover every role admitted by the outer condition.
            if (testedstatus)
            {
                if (Convert.ToString(Session["UserRole"]) == "Testing Personnel" || Convert.ToString(Session["UserRole"]) == "Office Staff")
                {
                    rdbtnCustomReport.Visible = true;
                    
                }
                if (Convert.ToString(Session["UserRole"]) == "Reviewing Officer")
                {
                    rdbtnCustomReport.Visible = true;
                    
                }
            }
            else
            {
                // With no released item, Testing Personnel and Office Staff lose the custom-report
                // option while Reviewing Officer keeps it.
                if (Convert.ToString(Session["UserRole"]) == "Testing Personnel" || Convert.ToString(Session["UserRole"]) == "Office Staff")
                {
                    rdbtnCustomReport.Visible = false;
                }
                if (Convert.ToString(Session["UserRole"]) == "Reviewing Officer")
                {
                    rdbtnCustomReport.Visible = true;
                }

                // This always holds inside the outer block, so for these three roles btnPrint is
                // hidden whenever nothing matching is released. BindReport may later set btnPrint
                // visible again from Testedflag.
                if (Convert.ToString(Session["UserRole"]) == "Reviewing Officer" || Convert.ToString(Session["UserRole"]) == "Office Staff"|| Convert.ToString(Session["UserRole"]) == "Testing Personnel")
                {
                    btnPrint.Visible = false;
                }

                   
            }
        }

        // Reports are built only on the first load. On postbacks the radio-button handlers below
        // build them instead, so divCustom is never filled twice in one request.
        if (!Page.IsPostBack)
        {
            lblMsg.Visible = false;
            // Only the internal report is built automatically. The custom report needs
            // rdbtnCustomReport_CheckedChanged.
            if (rdbtninternalReport.Checked)
            {
                InternalReport();
            }
            
        }
    }

    /// <summary>
    /// Doubles every single quote so a value can sit inside a single-quoted SQL literal. A value of
    /// a'b becomes a''b, and null passes through as null.
    /// </summary>
    private static string EscapeSqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }


    /// <summary>
    /// Returns true when at least one item row matching the current filters has Status Released or
    /// ReleasedAndPrinted. It builds the same filtered join the reports use and then scans the
    /// Status column.
    /// </summary>
    public Boolean checkTestedStatus()
    {
        // The constant "where 1=1" lets every optional filter below be appended uniformly as " and
        // ...", whichever filters are present.
        string strsql = "select Status  "
                                     + " from tbChallanItem tbi "
                                     + " inner join  tbChallanMaster tbc on tbc.challanid=tbi.challanid "
                                     + " inner join tbCustMaster tbcust on tbc.CustID=tbcust.CustID left join tbSpecification tbsp on tbi.Specification=tbsp.SpecID "
                                     + " where 1=1 ";
        DateTime todate12;
        // ToDate is moved one day forward so the <= comparison keeps challans stamped at any time
        // on the ToDate day. For example, ToDate at midnight of day D becomes midnight of D+1, and
        // a challan at 15:30 on day D passes.
        if (fromdate != "" && todate != "")
        {
            todate12 = Convert.ToDateTime(todate);
            todate12 = todate12.AddDays(1);
            // Both bounds are pasted as quoted strings. FromDate is passed as the caller sent it,
            // while the upper bound uses DateTime.ToString in the server's current culture, which
            // SQL Server must then parse.
            strsql = strsql + " and ChallanDate >='" + fromdate + "' and ChallanDate <='" + todate12.ToString() + "'";
        }

        // Only a lower bound: every challan on or after FromDate matches.
        if (fromdate != "" && todate == "")
        {
            strsql = strsql + " and ChallanDate >='" + fromdate + "'";
        }

        // Only an upper bound, widened by one day as above. Here the DateTime is concatenated
        // directly, which calls the same culture-dependent ToString.
        if (fromdate == "" && todate != "")
        {
            todate12 = Convert.ToDateTime(todate);
            todate12 = todate12.AddDays(1);
            strsql = strsql + " and ChallanDate <='" + todate12 + "'";
        }

        if (fromdate != "" && todate != "")
        {
            strsql = strsql + " and ChallanDate >='" + fromdate + "' and ChallanDate <='" + Convert.ToDateTime(todate).AddDays(1).ToString() + "'";
        }

        // Exact match on the customer id. The value is an int, so no quoting or escaping is
        // involved.
        if (custid != 0)
        {
            strsql = strsql + " and tbcust.CustID=" + custid;
        }

        // SampleNo is a substring match on ItemNm. For example, "12" matches items named 12, A-120
        // and 312.
        if (sampleno != "" && sampleno != "null")
        {
            strsql = strsql + " and ItemNm like '%" + sampleno + "%'";
        }

        // Maps the requested status per role. For "Pending", Reviewing Officer sees Tested,
        // Testing Personnel sees Tested or Released, and Office Staff sees Released; any other
        // status is matched exactly. Other roles get no status clause, and "All" skips this whole
        // block.
        if (status != "" && status != "null" && status != "All")
        {
            if (Convert.ToString(Session["UserRole"]) == "Reviewing Officer")
            {
                if (status == "Pending")
                {

                    strsql = strsql + " and Status='Tested'";
                }
                else
                {

                    strsql = strsql + " and Status='" + status + "'";
                }
            }
            else if (Convert.ToString(Session["UserRole"]) == "Testing Personnel")
            {
                if (status == "Pending")
                {

                    strsql = strsql + " and (Status='Tested' or Status='Released')";
                }
                else
                {

                    strsql = strsql + " and Status='" + status + "'";
                }
            }
            // This is a separate if rather than another else-if. Roles are compared as whole
            // strings, so only one of the three branches can match a given role.
            if (Convert.ToString(Session["UserRole"]) == "Office Staff")
            {
                if (status == "Pending")
                {

                    strsql = strsql + " and (Status='Released')";
                }
                else
                {

                    strsql = strsql + " and Status='" + status + "'";
                }
            }
        }

        // "All" gets no status clause for other roles. For Office Staff it is still narrowed to
        // Released or ReleasedAndPrinted, so this check only ever sees those statuses for that
        // role.
        if (status != "" && status != "null" && status == "All" && Convert.ToString(Session["UserRole"]) == "Office Staff")
        {
            strsql = strsql + " and (Status='Released'" + " or Status='" + "ReleasedAndPrinted'" + ")";
        }

        // Substring match on customer name, applied together with any CustID filter.
        if (strCustnm != "" && strCustnm != "null")
        {
            strsql = strsql + " and CustNm like '%" + strCustnm + "%'";
        }

        // The manager is closed and disposed straight after the fetch because the DataSet is
        // already filled in memory. Later calls reopen the same dbManager.
        dbobj.dbManager.Open();
        DataSet ds = dbobj.dbManager.ExecuteDataSet(System.Data.CommandType.Text, strsql);
        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();
        // Trace of the loop: for row statuses Tested, Released, Tested, flag goes false, true,
        // then stays true, because the first branch needs flag to be false. So the result is true
        // whenever any row is Released or ReleasedAndPrinted, and row order does not matter.
        Boolean flag = false;
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                   // Rows with an empty or NULL Status are skipped. Convert.ToString of DBNull
                   // gives an empty string, so they never change flag.
                   if(Convert.ToString(ds.Tables[0].Rows[i]["Status"])!="")
                   {
                       if (flag == false & Convert.ToString(ds.Tables[0].Rows[i]["Status"]) == "Tested")
                       {
                           flag = false;
                       }
                       else if (Convert.ToString(ds.Tables[0].Rows[i]["Status"]) == "Released" || Convert.ToString(ds.Tables[0].Rows[i]["Status"]) == "ReleasedAndPrinted")
                       {
                           flag = true;
                       }

                   }
                }
            }
        }

       
        return flag;
    }


    /// <summary>
    /// Builds the internal report. It selects the distinct challans matching the filters and binds
    /// each one with BindReport, in the order SQL Server returns them. It shows lblMsg when no
    /// challan matches.
    /// </summary>
    public void InternalReport()
    {
        // DISTINCT collapses the one row per item produced by the item join back to one row per
        // challan. CONVERT style 106 gives day, abbreviated month and year separated by spaces,
        // and REPLACE turns the spaces into hyphens.
        string strsql = "select distinct(tbch.ChallanID),Cust_Challanno,REPLACE(CONVERT(VARCHAR(11), ChallanDate, 106), ' ', '-')as  fChallanDate "
                                     + " from tbChallanMaster tbch "
                                     + " inner join tbChallanItem tbi on tbi.challanid=tbch.challanid"
                                     + " inner join tbCustMaster tbcust on tbcust.CustID= tbch.CustID "
                                     + " where 1=1";

        DateTime todate12;
        // The date, customer, sample and status clauses repeat checkTestedStatus's rules, except
        // the Office Staff "All" narrowing. A change to one filter rule has to be made in every
        // builder to keep the checks and the reports consistent.
        if (fromdate != "" && todate != "")
        {
            todate12 = Convert.ToDateTime(todate);
            todate12 = todate12.AddDays(1);
            strsql = strsql + " and ChallanDate >='" + fromdate + "' and ChallanDate <='" + todate12.ToString() + "'";
        }

        if (fromdate != "" && todate == "")
        {
            strsql = strsql + " and ChallanDate >='" + fromdate + "'";
        }

        if (fromdate == "" && todate != "")
        {
            todate12 = Convert.ToDateTime(todate);
            todate12 = todate12.AddDays(1);
            strsql = strsql + " and ChallanDate <='" + todate12 + "'";
        }

        if (fromdate != "" && todate != "")
        {
            strsql = strsql + " and ChallanDate >='" + fromdate + "' and ChallanDate <='" + Convert.ToDateTime(todate).AddDays(1).ToString() + "'";
        }

        if (custid != 0)
        {
            strsql = strsql + " and tbcust.CustID=" + custid;
        }

        if (sampleno != "" && sampleno != "null")
        {
            strsql = strsql + " and ItemNm like '%" + sampleno + "%'";
        }

        // Same role-to-status mapping as checkTestedStatus. "Pending" means Tested for Reviewing
        // Officer, Tested or Released for Testing Personnel, and Released for Office Staff.
        if (status != "" && status != "null" && status != "All")
        {
            if (Convert.ToString(Session["UserRole"]) == "Reviewing Officer")
            {
                if (status == "Pending")
                {

                    strsql = strsql + " and Status='Tested'";
                }
                else
                {

                    strsql = strsql + " and Status='" + status + "'";
                }
            }
            else if (Convert.ToString(Session["UserRole"]) == "Testing Personnel")
            {
                if (status == "Pending")
                {

                    strsql = strsql + " and (Status='Tested' or Status='Released')";
                }
                else
                {

                    strsql = strsql + " and Status='" + status + "'";
                }
            }
            if (Convert.ToString(Session["UserRole"]) == "Office Staff")
            {
                if (status == "Pending")
                {

                    strsql = strsql + " and (Status='Released')";
                }
                else
                {

                    strsql = strsql + " and Status='" + status + "'";
                }
            }
        }

        if (strCustnm != "" && strCustnm != "null")
        {
            strsql = strsql + " and CustNm like '%" + strCustnm + "%'";
        }

        // The challan list is read into a DataSet, so each BindReport call can reuse dbManager for
        // its own queries while this loop walks the in-memory rows.
        dbobj.dbManager.Open();
        DataSet ds = dbobj.dbManager.ExecuteDataSet(System.Data.CommandType.Text, strsql);
        if (ds.Tables.Count > 0)
        {
            // An empty result shows lblMsg instead of adding anything to divCustom. A missing
            // table leaves lblMsg as it was.
            if (ds.Tables[0].Rows.Count > 0)
            {
                lblMsg.Visible = false;
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Each challan appends its own item tables to divCustom, so the page shows
                    // challans in query order and items in stored-procedure order.
                    BindReport(Convert.ToInt32(ds.Tables[0].Rows[i]["ChallanID"]));

                }
            }
            else
            {
                lblMsg.Visible = true;
            }
        }
    }



    /// <summary>
    /// Renders one challan. It reads customer and challan fields, fetches its items through
    /// sp_tbChallanItem, and for each item builds a header block plus one block per test type. Each
    /// test block holds a parameter grid, a remark box and the tester's name. It finishes by
    /// setting btnPrint from Testedflag.
    /// </summary>
    public void BindReport(int challanID)
    {
        string strTestType = "";
        string strcno = "";
        string strgiven = "";
        string strRemark = "";
        string strgivenAddress = "";
        string strSampledesc = "";

        // The challan id is an int parameter of the method, so concatenating it into the SQL needs
        // no quoting.
        string stselect = "select  CustNm,CustAddress, Cust_ChallanNo,REPLACE(CONVERT(VARCHAR(11), ChallanDate, 106), ' ', '-')as  ChallanDate "
                               + " from tbChallanMaster tbch inner join tbcustmaster tbc "
                               + " on tbc.CustID=tbch.CustID where  tbch.challanid=" + challanID;

        dbobj.dbManager.Open();
        dbobj.dbManager.ExecuteReader(CommandType.Text, stselect);
        // Only the first row is read. The query joins challan to customer on CustID, so a challan
        // gives at most one customer row here.
        if (dbobj.dbManager.DataReader.Read())
        {
            if (Convert.ToString(dbobj.dbManager.DataReader["Cust_Challanno"]) != "")
            {
                strcno = Convert.ToString(dbobj.dbManager.DataReader["Cust_Challanno"]);
            }
            if (Convert.ToString(dbobj.dbManager.DataReader["CustNm"]) != "")
            {
                strgiven = Convert.ToString(dbobj.dbManager.DataReader["CustNm"]);
            }
            // Address is appended with no separator. A name "Acme" and address "Main St" give
            // "AcmeMain St", and only when the address is non-empty.
            if (Convert.ToString(dbobj.dbManager.DataReader["CustAddress"]) != "")
            {
                strgivenAddress = Convert.ToString(dbobj.dbManager.DataReader["CustAddress"]);
                strgiven = strgiven + strgivenAddress;
            }

            if (Convert.ToString(dbobj.dbManager.DataReader["ChallanDate"]) != "")
            {
                string strchallandate = Convert.ToString(dbobj.dbManager.DataReader["ChallanDate"]);
            }
        }

        // Declared outside the item loop, so a row with an empty ItemID or ItemNm keeps the
        // previous row's value instead of resetting.
        int itemid = 0;
        string strItemName = "";
        dbobj.dbManager.Open();
        // The count passed to CreateParameters must equal the number of AddParameters calls that
        // follow, here 15 with indexes 0 to 14. The three Output parameters give 150 as their size
        // for string outputs.
        dbobj.dbManager.CreateParameters(15);

        // The @flag value selects the procedure's mode. The other inputs are filler values the
        // procedure's signature requires, with @ChallanID and @Status carrying the real criteria.
        dbobj.dbManager.AddParameters(0, "@flag", 15, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(1, "@ItemID", 00, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(2, "@ChallanID", challanID, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(3, "@ItemNm", "", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(4, "@ItemDescription", "", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(5, "@Qty", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(6, "@Returnable", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(7, "@Specification", "", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(8, "@Grade", "", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(9, "@Status", "Tested", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(10, "@SpecimenID", 00, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(11, "@RegistrationDate", System.DateTime.Now, ParameterDirection.Input, 0);

        dbobj.dbManager.AddParameters(12, "@ResultId", 00, ParameterDirection.Output, 0);
        dbobj.dbManager.AddParameters(13, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
        dbobj.dbManager.AddParameters(14, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);

        // This fetch of all items for the challan closes the reader opened above by closing and
        // disposing the manager.
        DataSet challanitem = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbChallanItem");
        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();

        if (challanitem.Tables.Count > 0)
        {
            if (challanitem.Tables[0].Rows.Count > 0)
            {
                // Each item row becomes one self-contained report table (protable) followed by a
                // page-break table in divCustom.
                for (int k = 0; k < challanitem.Tables[0].Rows.Count; k++)
                {
                    string reportdate = "";

                    if (Convert.ToString(challanitem.Tables[0].Rows[k]["ItemID"]) != "")
                    {
                        itemid = Convert.ToInt32(challanitem.Tables[0].Rows[k]["ItemID"]);
                    }

                    if (Convert.ToString(challanitem.Tables[0].Rows[k]["ItemNm"]) != "")
                    {
                        strItemName = Convert.ToString(challanitem.Tables[0].Rows[k]["ItemNm"]);

                    }
                    // The description is read unconditionally here, so an empty description shows
                    // as "--" further down instead of keeping the previous item's text.
                    strSampledesc = Convert.ToString(challanitem.Tables[0].Rows[k]["ItemDescription"]);
                    HtmlTable protable = new HtmlTable();

                    // Any Tested item in any challan bound during this request sets the shared
                    // flag. Nothing resets it, so it stays true for the rest of the request.
                    if (Convert.ToString(challanitem.Tables[0].Rows[k]["Status"]) == "Tested")
                    {
                        if (Testedflag == false)
                        {
                            Testedflag = true;
                        }
                    }

                    // Fetches the date tied to the item's Tested status. An empty result falls
                    // back to today's date below.
                    reportdate = getReportDate(itemid, "Tested");

                    protable.Style.Add("border-collapse", "collapse");
                    // innertable holds the Lab Ref/date row and the party, spacer and sample
                    // sections. It is placed inside protable's fourth row before it is filled;
                    // this is fine because controls are added by reference.
                    HtmlTable innertable = new HtmlTable();
                    innertable.Width = "100%";
                    protable.Style.Add("border-collapse", "collapse");
                    protable.Width = "100%";


                    HtmlTableRow htmlTR = new HtmlTableRow();
                    HtmlTableCell htmlTDPanel = new HtmlTableCell();

                    // The first two rows are fixed bold heading text centred across both columns,
                    // followed by a 25px blank spacer row.
                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.InnerHtml = "CONTOSO TEST LABS";
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Style.Add("font-weight", "bold");
                    htmlTDPanel.ColSpan = 2;
                    htmlTDPanel.Align = "Center";
                    htmlTR.Controls.Add(htmlTDPanel);
                    protable.Controls.Add(htmlTR);

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.InnerHtml = "Plot 1, Example Industrial Area, Example City-000000";
                    htmlTDPanel.Style.Add("font-weight", "bold");
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.ColSpan = 2;
                    htmlTDPanel.Align = "Center";
                    htmlTR.Controls.Add(htmlTDPanel);
                    protable.Controls.Add(htmlTR);

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.Align = "Center";
                    htmlTDPanel.InnerHtml = "&nbsp;";
                    htmlTDPanel.ColSpan = 2;
                    htmlTDPanel.Height = "25px";
                    htmlTR.Controls.Add(htmlTDPanel);
                    protable.Controls.Add(htmlTR);


                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.ColSpan = 2;
                    htmlTDPanel.Controls.Add(innertable);
                    htmlTR.Controls.Add(htmlTDPanel);
                    protable.Controls.Add(htmlTR);

                    // Width is set to 15% and then overwritten with 25% on the same cell, so the
                    // label cell renders at 25%. Together with the other cells the row splits
                    // 25/25/15/25 across innertable's four columns.
                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.Width = "15%";
                    htmlTDPanel.Align = "left";
                    htmlTDPanel.InnerHtml = "Lab Ref.:";
                    htmlTDPanel.Style.Add("font-weight", "bold");
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Width = "25%";
                    htmlTR.Controls.Add(htmlTDPanel);
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.Width = "25%";
                    htmlTDPanel.Align = "left";
                    htmlTDPanel.InnerHtml = strItemName;
                    htmlTDPanel.Style.Add("font-weight", "bold");
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    htmlTR.Controls.Add(htmlTDPanel);
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.Width = "15%";
                    htmlTDPanel.Align = "center";
                    htmlTDPanel.InnerHtml = "<b>Date :</b>";
                    htmlTDPanel.Style.Add("font-weight", "bold");
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    htmlTR.Controls.Add(htmlTDPanel);


                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.Width = "25%";
                    htmlTDPanel.Align = "left";
                    // The report date is the item's stored Tested date when there is one,
                    // otherwise the server's current date formatted dd-MMM-yyyy.
                    DateTime dt = System.DateTime.Now;
                    if (reportdate == "")
                    {
                        htmlTDPanel.InnerHtml = dt.ToString("dd-MMM-yyyy");
                    }
                    else
                    {
                        htmlTDPanel.InnerHtml = reportdate;
                    }

                    htmlTDPanel.Style.Add("font-weight", "bold");
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    htmlTR.Controls.Add(htmlTDPanel);
                    innertable.Controls.Add(htmlTR);

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();

                    // innertablespin is an empty row whose only visible effect is its border
                    // styling. It appears as a separator between the Lab Ref row and the party
                    // section.
                    HtmlTable innertablespin = new HtmlTable();
                    innertablespin.Width = "100%";
                    innertablespin.Style.Add("border-collapse", "collapse");
                    innertablespin.Width = "100%";
                    innertablespin.BgColor = "transparent";
                    // Adding "cellpadding" through Style writes it as a CSS declaration, not the
                    // HTML attribute, so the table's CellPadding property is unaffected.
                    innertablespin.Style.Add("cellpadding", "0");
                    htmlTDPanel.Align = "Center";


                    innertablespin.Style.Add("border-right-style", "none");            //Right Border
                    innertablespin.Style.Add("border-left-style", "none");             //left border
                    innertablespin.Style.Add("border-top-style", "none");              //top border
                    innertablespin.Style.Add("border-bottom-color", "black");

                    htmlTR.Controls.Add(htmlTDPanel);

                    innertablespin.Controls.Add(htmlTR);

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.ColSpan = 4;
                    htmlTDPanel.Controls.Add(innertablespin);
                    htmlTR.Controls.Add(htmlTDPanel);
                    innertable.Controls.Add(htmlTR);



                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    HtmlTable innertable1 = new HtmlTable();
                    innertable1.Width = "100%";
                    innertable1.Style.Add("border-collapse", "collapse");
                    innertable1.Width = "100%";

                    // The label cell is added to the row twice. Adding a control that already has
                    // a parent removes it from that parent first, so the row still ends with one
                    // label cell.
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.Align = "left";
                    htmlTDPanel.InnerHtml = "Party's Name & Address :";
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Width = "35%";
                    htmlTR.Controls.Add(htmlTDPanel);

                    htmlTR.Controls.Add(htmlTDPanel);
                    // The row goes into innertable1 before its value cell is added, and is added
                    // again afterwards. The second Add only moves it to the end, so innertable1
                    // holds one row with label and value.
                    innertable1.Controls.Add(htmlTR);

                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    // The customer name and address come from the challan query and are inserted
                    // as raw HTML inside <b>.
                    htmlTDPanel.InnerHtml = "<b>" + strgiven + "</b>";
                    htmlTDPanel.Align = "left";
                    htmlTR.Controls.Add(htmlTDPanel);
                    innertable1.Controls.Add(htmlTR);

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.ColSpan = 4;
                    htmlTDPanel.Controls.Add(innertable1);
                    htmlTR.Controls.Add(htmlTDPanel);
                    innertable.Controls.Add(htmlTR);

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();

                    // A second bordered-bottom separator like innertablespin, this time with
                    // Border 1. Its left, right and top borders are switched off in CSS, so only a
                    // bottom rule shows.
                    HtmlTable innertablesp = new HtmlTable();
                    innertablesp.Width = "100%";
                    innertablesp.Style.Add("border-collapse", "collapse");
                    innertablesp.Width = "100%";
                    innertablesp.BgColor = "transparent";
                    innertablesp.Border = 1;
                    innertablesp.Height = "0%";
                    htmlTDPanel.Align = "Center";


                    innertablesp.Style.Add("border-right-style", "none");            //Right Border
                    innertablesp.Style.Add("border-left-style", "none");             //left border
                    innertablesp.Style.Add("border-top-style", "none");              //top border
                    innertablesp.Style.Add("border-bottom-color", "black");
                    htmlTR.Controls.Add(htmlTDPanel);
                    innertablesp.Controls.Add(htmlTR);

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.ColSpan = 4;
                    htmlTDPanel.Controls.Add(innertablesp);
                    htmlTR.Controls.Add(htmlTDPanel);
                    innertable.Controls.Add(htmlTR);



                    // A fresh innertable1 holds the sample-description row, a 5px spacer and the
                    // "Ref :" row carrying the customer challan number.
                    innertable1 = new HtmlTable();
                    innertable1.Width = "100%";
                    innertable1.Style.Add("border-collapse", "collapse");
                    innertable1.Width = "100%";

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.Align = "left";
                    htmlTDPanel.InnerHtml = "Sample Description :";
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    htmlTR.Controls.Add(htmlTDPanel);
                    htmlTDPanel.Width = "25%";
                    htmlTR.Controls.Add(htmlTDPanel);
                    innertable1.Controls.Add(htmlTR);

                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    // An empty description shows as "--", so the row never collapses.
                    if (strSampledesc != "")
                    {
                        htmlTDPanel.InnerHtml = "<b>" + strSampledesc + "</b>";
                    }
                    else
                    {
                        htmlTDPanel.InnerHtml = "--";
                    }
                    htmlTDPanel.Align = "left";
                    htmlTR.Controls.Add(htmlTDPanel);
                    innertable1.Controls.Add(htmlTR);


                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.Align = "Center";
                    htmlTDPanel.InnerHtml = "&nbsp;";
                    htmlTDPanel.ColSpan = 2;
                    htmlTDPanel.Height = "5px";
                    htmlTR.Controls.Add(htmlTDPanel);
                    innertable1.Controls.Add(htmlTR);

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.Align = "left";
                    htmlTDPanel.InnerHtml = "Ref :";
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    // The same cell is added to the row twice. A control can have only one parent,
                    // so the second Add moves it within the row instead of duplicating it.
                    htmlTR.Controls.Add(htmlTDPanel);
                    htmlTR.Controls.Add(htmlTDPanel);
                    innertable1.Controls.Add(htmlTR);

                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.InnerHtml = strcno;
                    htmlTDPanel.Align = "left";
                    htmlTR.Controls.Add(htmlTDPanel);
                    innertable1.Controls.Add(htmlTR);

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.ColSpan = 4;
                    htmlTDPanel.Controls.Add(innertable1);
                    htmlTR.Controls.Add(htmlTDPanel);
                    innertable.Controls.Add(htmlTR);


                    // A 5px spacer after the header block, appended to protable itself rather than
                    // to innertable.
                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.Align = "Center";
                    htmlTDPanel.InnerHtml = "&nbsp;";
                    htmlTDPanel.ColSpan = 2;
                    htmlTDPanel.Height = "5px";
                    htmlTR.Controls.Add(htmlTDPanel);
                    protable.Controls.Add(htmlTR);

                    // These hold the current test type's values. testid and testtypeid keep the
                    // previous row's values when a row's column is empty.
                    int testid = 0;
                    int testtypeid = 0;
                    int qty = 0;
                    string testmethod = "";

                    // An itemid of 0 means no item id was ever read, and the test section is
                    // skipped so the item prints only its header block.
                    if (itemid != 0)
                    {

                        dbobj.dbManager.Open();
                        // This @flag selects a mode of sp_tbSampleTestDetails that returns one row
                        // per test type for the item. The rows carry TestID, TestTypeID and
                        // TestTypeNm.
                        dbobj.dbManager.CreateParameters(11);

                        dbobj.dbManager.AddParameters(0, "@flag", 13, ParameterDirection.Input, 0);
                        dbobj.dbManager.AddParameters(1, "@TestID", 00, ParameterDirection.Input, 0);
                        dbobj.dbManager.AddParameters(2, "@ItemID", itemid, ParameterDirection.Input, 0);
                        dbobj.dbManager.AddParameters(3, "@ParaID", "0", ParameterDirection.Input, 0);
                        dbobj.dbManager.AddParameters(4, "@TestTypeID", "0", ParameterDirection.Input, 0);
                        dbobj.dbManager.AddParameters(5, "@SampleIterationNo", "0", ParameterDirection.Input, 0);
                        dbobj.dbManager.AddParameters(6, "@Result", "", ParameterDirection.Input, 0);
                        dbobj.dbManager.AddParameters(7, "@Remark", "", ParameterDirection.Input, 0);

                        dbobj.dbManager.AddParameters(8, "@ResultId", 00, ParameterDirection.Output, 0);
                        dbobj.dbManager.AddParameters(9, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
                        dbobj.dbManager.AddParameters(10, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);

                        DataSet testdetails = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbSampleTestDetails");
                        dbobj.dbManager.Close();
                        dbobj.dbManager.Dispose();

                        if (testdetails.Tables.Count > 0)
                        {
                            if (testdetails.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < testdetails.Tables[0].Rows.Count; i++)
                                {

                                    if (Convert.ToString(testdetails.Tables[0].Rows[i]["TestID"]) != "")
                                    {
                                        testid = Convert.ToInt32(testdetails.Tables[0].Rows[i]["TestID"]);
                                    }
                                    if (Convert.ToString(testdetails.Tables[0].Rows[i]["TestTypeID"]) != "")
                                    {
                                        testtypeid = Convert.ToInt32(testdetails.Tables[0].Rows[i]["TestTypeID"]);
                                    }

                                    // The test-method lookup needs both ids. When either is 0,
                                    // testmethod keeps the value from the previous test type,
                                    // starting as empty.
                                    if (testid != 0 && testtypeid != 0)
                                    {
                                        testmethod = getTestMethod(testid, testtypeid);
                                    }
                                    // Quantity is the number of sample columns in the grid. For
                                    // example, qty 3 gives three result columns per parameter row.
                                    qty = getQuantity(itemid, testtypeid);

                                    // getTestRemark reads sp_tbTestMethod with the same inputs as
                                    // getTesterName and returns the last non-empty Remark. An
                                    // empty result leaves the text box blank.
                                    strRemark = getTestRemark(testid, testtypeid);

                                    if (Convert.ToString(testdetails.Tables[0].Rows[i]["TestTypeNm"]) != "")
                                    {
                                        strTestType = Convert.ToString(testdetails.Tables[0].Rows[i]["TestTypeNm"]);
                                    }
                                    else
                                    {
                                        strTestType = "";
                                    }

                                    // testmtable is one test-type block: a bold type-name row, a
                                    // Test Method row, a row holding paratable, and a row holding
                                    // the remark and tester table.
                                    HtmlTable testmtable = new HtmlTable();
                                    testmtable.Style.Add("border-collapse", "collapse");
                                    testmtable.Width = "100%";
                                    testmtable.CellPadding = 0;
                                    testmtable.CellSpacing = 0;
                                    HtmlTableRow rowtestm = new HtmlTableRow();
                                    HtmlTableCell celltestm = new HtmlTableCell();
                                    HtmlTableRow rowtest = new HtmlTableRow();
                                    HtmlTableCell celltest = new HtmlTableCell();
                                    HtmlTableCell celltest1 = new HtmlTableCell();


                                    //set tr for test type
                                    rowtestm = new HtmlTableRow();
                                    celltestm = new HtmlTableCell();
                                    rowtestm = new HtmlTableRow();
                                    celltestm.Attributes.Add("class", "myReportFont");
                                    celltestm.ColSpan = 2;
                                    if (strTestType != "")
                                    {
                                        celltestm.InnerHtml = "<b>" + strTestType + "</b>";
                                    }
                                    else
                                    {
                                        celltestm.InnerHtml = "--";
                                    }
                                    celltestm.Align = "left";
                                    rowtestm.Controls.Add(celltestm);
                                    testmtable.Controls.Add(rowtestm);

                                    rowtestm = new HtmlTableRow();
                                    celltestm = new HtmlTableCell();
                                    celltestm.Attributes.Add("class", "myReportFont");
                                    celltestm.InnerHtml = "Test Method ";
                                    celltestm.Align = "left";
                                    celltestm.Width = "25%";
                                    rowtestm.Controls.Add(celltestm);

                                    celltestm = new HtmlTableCell();
                                    celltestm.Align = "left";
                                    if (testmethod != "")
                                    {
                                        celltestm.InnerHtml = testmethod;

                                    }
                                    else
                                    {
                                        // The dashes are padded with non-breaking spaces so an
                                        // empty method cell keeps some width in the layout.
                                        celltestm.InnerHtml = "--&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                                    }
                                    celltestm.Width = "75%";
                                    rowtestm.Controls.Add(celltestm);
                                    testmtable.Controls.Add(rowtestm);
                                    // paratable is the parameter grid. Row 1 is the Lab Ref
                                    // header, then one row per parameter with its name, the result
                                    // cells and the required-value cell.
                                    HtmlTable paratable = new HtmlTable();
                                    paratable.Width = "100%";
                                    paratable.CellPadding = 6;
                                    paratable.CellSpacing = 6;
                                    paratable.Style.Add("border-collapse", "collapse");


                                    //set tr for para table
                                    rowtest = new HtmlTableRow();
                                    celltest = new HtmlTableCell();
                                    celltest.Attributes.Add("class", "myReportFont");
                                    celltest.Controls.Add(paratable);

                                    celltest.Align = "left";
                                    celltest.Width = "100%";
                                    // The same cell is added twice. The second Add moves it to the
                                    // end of the same row, so the row has one cell spanning two
                                    // columns.
                                    rowtest.Controls.Add(celltest);
                                    celltest.ColSpan = 2;
                                    rowtest.Controls.Add(celltest);

                                    testmtable.Controls.Add(rowtest);

                                    rowtest = new HtmlTableRow();
                                    celltest = new HtmlTableCell();
                                    celltest.Attributes.Add("class", "myReportFont");
                                    celltest.InnerHtml = "<b>Lab Ref : -> </b>";
                                    celltest.Width = "22%";
                                    rowtest.Style.Add("background-color", "#B87333");
                                    rowtest.Controls.Add(celltest);


                                    // One header cell per sample, labelled item name, hyphen and
                                    // index. For example, item S12 with qty 3 gives S12-1, S12-2
                                    // and S12-3; qty 0 gives no sample columns.
                                    for (int j = 1; j <= qty; j++)
                                    {
                                        celltest = new HtmlTableCell();
                                        celltest.Attributes.Add("class", "myReportFont");
                                        celltest.Align = "center";
                                        celltest.InnerHtml = "<b>" + strItemName + "-" + j.ToString() + "</b>";
                                        rowtest.Controls.Add(celltest);
                                    }

                                    // The R/V header appears only when the helper reports at least
                                    // one numeric parameter for the test type. Otherwise a
                                    // 20%-wide blank cell keeps the column count the same.
                                    if (getAtleastOneNumericParaDataType(testtypeid) != 0)
                                    {
                                        celltest = new HtmlTableCell();
                                        celltest.Attributes.Add("class", "myReportFont");
                                        celltest.Align = "center";
                                        celltest.InnerHtml = "<b>R/V</b>";
                                        rowtest.Controls.Add(celltest);
                                    }
                                    else 
                                    {
                                        celltest = new HtmlTableCell();
                                        celltest.Attributes.Add("class", "myReportFont");
                                        celltest.Align = "center";
                                        celltest.Width = "20%";
                                        celltest.InnerHtml = "<b>&nbsp;</b>";
                                        rowtest.Controls.Add(celltest);
                                    }
                                    paratable.Controls.Add(rowtest);


                                    DataSet testpara = new DataSet();
                                    dbobj.dbManager.Open();
                                    dbobj.dbManager.CreateParameters(12);
                                    // This mode of sp_tbTestParaMaster lists the parameters of the
                                    // test type. The item id is passed in the @ParaID slot, and
                                    // the other text inputs are filler values the procedure
                                    // requires.
                                    dbobj.dbManager.AddParameters(0, "@flag", 9, ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(1, "@ParaID", itemid, ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(2, "@ParaNm", "temp", ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(3, "@ParaNomenclature", "temp", ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(4, "@ParaDescription", "temp", ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(5, "@TestTypeID", testtypeid, ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(6, "@Unit", "", ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(7, "@ParaDataType", "", ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(8, "@SetAsDefault", "0", ParameterDirection.Input, 0);

                                    dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
                                    dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
                                    dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);

                                    testpara = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbTestParaMaster");
                                    dbobj.dbManager.Close();
                                    dbobj.dbManager.Dispose();
                                    // Tables[0] is read without a Tables.Count check, so a
                                    // procedure that returns no table makes this line throw.
                                    for (int j = 0; j < testpara.Tables[0].Rows.Count; j++)
                                    {
                                        rowtest = new HtmlTableRow();


                                        celltest = new HtmlTableCell();
                                        celltest.Attributes.Add("class", "myReportFont");
                                        celltest.Align = "Left";
                                        celltest.InnerHtml = Convert.ToString(testpara.Tables[0].Rows[j]["ParaNm"]);
                                        rowtest.Controls.Add(celltest);

                                        dbobj.dbManager.Open();
                                        dbobj.dbManager.CreateParameters(11);

                                        // For each parameter this fetches the item's recorded
                                        // results for that parameter and test type. The helper
                                        // runs once per parameter, so a grid with P parameters
                                        // makes P calls here.
                                        dbobj.dbManager.AddParameters(0, "@flag", 11, ParameterDirection.Input, 0);
                                        dbobj.dbManager.AddParameters(1, "@TestID", "0", ParameterDirection.Input, 0);
                                        dbobj.dbManager.AddParameters(2, "@ItemID", itemid, ParameterDirection.Input, 0);
                                        dbobj.dbManager.AddParameters(3, "@ParaID", Convert.ToInt32(testpara.Tables[0].Rows[j]["ParaID"]), ParameterDirection.Input, 0);
                                        dbobj.dbManager.AddParameters(4, "@TestTypeID", testtypeid, ParameterDirection.Input, 0);
                                        dbobj.dbManager.AddParameters(5, "@SampleIterationNo", "0", ParameterDirection.Input, 0);
                                        dbobj.dbManager.AddParameters(6, "@Result", "", ParameterDirection.Input, 0);
                                        dbobj.dbManager.AddParameters(7, "@Remark", "", ParameterDirection.Input, 0);

                                        dbobj.dbManager.AddParameters(8, "@ResultId", 00, ParameterDirection.Output, 0);
                                        dbobj.dbManager.AddParameters(9, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
                                        dbobj.dbManager.AddParameters(10, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);

                                        DataSet paradetail = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbSampleTestDetails");
                                        dbobj.dbManager.Close();
                                        dbobj.dbManager.Dispose();




                                        if (paradetail.Tables.Count > 0)
                                        {
                                            if (paradetail.Tables[0].Rows.Count > 0)
                                            {

                                                // Only result rows whose ParaID equals the current
                                                // parameter add a cell, so the number of result
                                                // cells in a row equals the number of matching rows,
                                                // not qty.
                                                for (int m = 0; m < paradetail.Tables[0].Rows.Count; m++)
                                                {
                                                    if (Convert.ToInt32(testpara.Tables[0].Rows[j]["ParaID"]) == Convert.ToInt32(paradetail.Tables[0].Rows[m]["ParaID"]))
                                                    {
                                                        celltest1 = new HtmlTableCell();
                                                        celltest1.Attributes.Add("class", "myReportFont");
                                                        celltest1.Align = "right";


                                                        // ParaDataType "1" marks a numeric parameter, and
                                                        // its Result is parsed with Convert.ToDecimal.
                                                        // Result text that is not a number throws
                                                        // FormatException and stops the report; other data
                                                        // types print the text as stored.
                                                        if (Convert.ToString(paradetail.Tables[0].Rows[m]["ParaDataType"]) != "")
                                                        {
                                                            // Numeric parameters are shown as decimal values
                                                            if (Convert.ToString(paradetail.Tables[0].Rows[m]["ParaDataType"]) == "1")
                                                            {
                                                                if (Convert.ToString(paradetail.Tables[0].Rows[m]["Result"]) != "")
                                                                {
                                                                    celltest1.InnerHtml = Convert.ToDecimal(paradetail.Tables[0].Rows[m]["Result"]).ToString();
                                                                }
                                                                else
                                                                {
                                                                    // An empty Result prints "-NA-", so every matching
                                                                    // result row still occupies a column.
                                                                    celltest1.InnerHtml = "-NA-";
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (Convert.ToString(paradetail.Tables[0].Rows[m]["Result"]) != "")
                                                                {
                                                                    celltest1.InnerHtml = Convert.ToString(paradetail.Tables[0].Rows[m]["Result"]);
                                                                }
                                                                else
                                                                {
                                                                    celltest1.InnerHtml = "-NA-";
                                                                }
                                                            }


                                                        }
                                                        else
                                                        {
                                                            if (Convert.ToString(paradetail.Tables[0].Rows[m]["Result"]) != "")
                                                            {
                                                                celltest1.InnerHtml = Convert.ToString(paradetail.Tables[0].Rows[m]["Result"]);
                                                            }
                                                            else
                                                            {
                                                                celltest1.InnerHtml = "-NA-";
                                                            }
                                                        }
                                                        rowtest.Controls.Add(celltest1);
                                                    }

                                                    // Adding the same row to paratable on each pass
                                                    // moves it to the end instead of duplicating it, so
                                                    // each parameter row appears once.
                                                    paratable.Controls.Add(rowtest);
                                                }
                                            }
                                            else
                                            {
                                                // When the item has no result rows at all for this
                                                // parameter, qty "-NA-" cells keep the parameter row
                                                // as wide as the sample header.
                                                for (int col = 0; col < qty; col++)
                                                {
                                                    celltest1 = new HtmlTableCell();
                                                    celltest1.Attributes.Add("class", "myReportFont");
                                                    celltest1.Align = "center";
                                                    celltest1.InnerHtml = "-NA-";
                                                    rowtest.Controls.Add(celltest1);
                                                }
                                            }
                                        }

                                        celltest = new HtmlTableCell();
                                        celltest.Attributes.Add("class", "myReportFont");
                                        celltest.Align = "center";
                                        // The last cell holds the required range, shown only for
                                        // numeric parameters. Other data types, or an empty type,
                                        // get a blank cell.
                                        if (Convert.ToString(testpara.Tables[0].Rows[j]["ParaDataType"]) != "")
                                        {
                                            if (Convert.ToString(testpara.Tables[0].Rows[j]["ParaDataType"]) == "1")
                                            {
                                                // set range
                                                if (Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) != "" && Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) != "0.000" && Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]) != "" && Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]) != "0.000")
                                                {
                                                    celltest.InnerHtml = Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) + "   To   " + Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]);
                                                }
                                                else if (Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) != "" && Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) != "0.000" && Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]) == "0.000")
                                                {
                                                    celltest.InnerHtml = Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) + " Min.";
                                                }
                                                else if (Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) != "" && Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]) == "")
                                                {
                                                    celltest.InnerHtml = Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) + " Min.";
                                                }
                                                else if (Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) == "0.000" && Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]) != "0.000")
                                                {
                                                    celltest.InnerHtml = Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]) + " Max.";
                                                }
                                                else if (Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) == "" && Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]) == "")
                                                {
                                                    celltest.InnerHtml = "--";
                                                }
                                                else
                                                {
                                                    celltest.InnerHtml = "--";
                                                }
                                            }
                                            else
                                            {
                                                celltest.InnerHtml = "&nbsp;";
                                            }
                                        }
                                        else
                                        {
                                            celltest.InnerHtml = "&nbsp;";
                                        }
                                        rowtest.Controls.Add(celltest);
                                        paratable.Controls.Add(rowtest);
                                    }
                                    // A new innertablespin holds the remark and tester rows. It
                                    // sits in a row of testmtable directly after the parameter
                                    // grid.
                                    innertablespin = new HtmlTable();
                                    innertablespin.Width = "100%";
                                    innertablespin.Style.Add("border-collapse", "collapse");
                                    innertablespin.Width = "100%";
                                    innertablespin.Style.Add("cellpadding", "0");

                                    htmlTR = new HtmlTableRow();
                                    htmlTDPanel = new HtmlTableCell();
                                    htmlTDPanel.ColSpan = 3;
                                    htmlTDPanel.Align = "Center";
                                    htmlTDPanel.Controls.Add(innertablespin);
                                    htmlTR.Controls.Add(htmlTDPanel);



                                    testmtable.Controls.Add(htmlTR);

                                    htmlTR = new HtmlTableRow();
                                    htmlTDPanel = new HtmlTableCell();
                                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                                    htmlTDPanel.Width = "40%";
                                    htmlTDPanel.InnerHtml = "<b>Remark : </b>";
                                    htmlTR.Controls.Add(htmlTDPanel);

                                    htmlTDPanel = new HtmlTableCell();
                                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                                    // The remark is shown in a multi-line TextBox created in code.
                                    // Text typed into it is not read back anywhere in this page.
                                    TextBox txtremarks = new TextBox();
                                    txtremarks.Width = 400;
                                    if (strRemark != "")
                                    {
                                        txtremarks.Text = strRemark;
                                    }
                                    txtremarks.CssClass = "myReportFont";
                                    txtremarks.TextMode = TextBoxMode.MultiLine;

                                    // Testing Personnel and Office Staff see the remark read-only.
                                    // Every other role, including Reviewing Officer, gets an
                                    // editable box.
                                    if (Convert.ToString(Session["UserRole"]) == "Testing Personnel" || Convert.ToString(Session["UserRole"]) == "Office Staff")
                                    {
                                        txtremarks.Enabled = false;
                                    }
                                    else
                                    {
                                        txtremarks.Enabled = true;
                                    }


                                    htmlTDPanel.Controls.Add(txtremarks);
                                    htmlTR.Controls.Add(htmlTDPanel);

                                    innertablespin.Controls.Add(htmlTR);

                                    htmlTR = new HtmlTableRow();
                                    htmlTDPanel = new HtmlTableCell();
                                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                                    htmlTDPanel.InnerHtml = "<b>Testing Personnel:</b>";
                                    htmlTDPanel.Align = "center";
                                    htmlTR.Controls.Add(htmlTDPanel);

                                    htmlTDPanel = new HtmlTableCell();
                                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                                    // The tester name is the last non-empty UserNm that
                                    // sp_tbTestMethod returns for this test and type. Empty shows
                                    // as an empty bold tag.
                                    htmlTDPanel.InnerHtml = "<b>" + getTesterName(testid, testtypeid) + "</b>";
                                    htmlTDPanel.Align = "left";
                                    htmlTR.Controls.Add(htmlTDPanel);

                                    innertablespin.Controls.Add(htmlTR);


                                    // The finished test-type block goes into protable under the
                                    // item header, followed by a 25px spacer row. Several test
                                    // types stack in the order the test-details rows arrive.
                                    htmlTR = new HtmlTableRow();
                                    htmlTDPanel = new HtmlTableCell();
                                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                                    htmlTDPanel.ColSpan = 2;
                                    htmlTDPanel.Align = "center";
                                    htmlTDPanel.Controls.Add(testmtable);
                                    htmlTR.Controls.Add(htmlTDPanel);
                                    protable.Controls.Add(htmlTR);
                                    //end of test type

                                    htmlTR = new HtmlTableRow();
                                    htmlTDPanel = new HtmlTableCell();
                                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                                    htmlTDPanel.InnerHtml = "<b></b>";
                                    htmlTDPanel.Align = "center";
                                    htmlTDPanel.ColSpan = 2;
                                    htmlTDPanel.Height = "25px";
                                    htmlTR.Controls.Add(htmlTDPanel);
                                    protable.Controls.Add(htmlTR);


                                }
                            }
                        }
                    }



                    // protable is added to divCustom only after all of the item's test blocks are
                    // built.
                    divCustom.Controls.Add(protable);

                    // A separate one-cell table with page-break-before: always, so each item's
                    // report starts on a new printed page.
                    protable = new HtmlTable();

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Style.Add("page-break-before", "always");

                    htmlTDPanel.InnerHtml = "</br></br>";
                    htmlTR.Controls.Add(htmlTDPanel);
                    protable.Controls.Add(htmlTR);

                    divCustom.Controls.Add(protable);
                }

            }
        }

        // Runs once per challan but reads the request-wide flag. After the first challan with a
        // Tested item, every later call keeps btnPrint hidden, overriding what Page_Load set.
        if (Testedflag == true)
        {
            btnPrint.Visible = false;
        }
        else
        {
            btnPrint.Visible = true;
        }
    }

    /// <summary>
    /// Builds the custom report. It uses the same challan query and filter rules as InternalReport,
    /// but binds each challan with BindSampleCustomReport.
    /// </summary>
    public void CustomReport()
    {

        // Same DISTINCT challan query as InternalReport, so both reports list the same challans
        // for the same filters.
        string strsql = "select distinct(tbch.ChallanID),Cust_Challanno,REPLACE(CONVERT(VARCHAR(11), ChallanDate, 106), ' ', '-')as  fChallanDate "
                                     + " from tbChallanMaster tbch "
                                     + " inner join tbChallanItem tbi on tbi.challanid=tbch.challanid"
                                     + " inner join tbCustMaster tbcust on tbcust.CustID= tbch.CustID "
                                     + " where 1=1";

        DateTime todate12;
        if (fromdate != "" && todate != "")
        {
            todate12 = Convert.ToDateTime(todate);
            todate12 = todate12.AddDays(1);
            strsql = strsql + " and ChallanDate >='" + fromdate + "' and ChallanDate <='" + todate12.ToString() + "'";
        }

        if (fromdate != "" && todate == "")
        {
            strsql = strsql + " and ChallanDate >='" + fromdate + "'";
        }

        if (fromdate == "" && todate != "")
        {
            todate12 = Convert.ToDateTime(todate);
            todate12 = todate12.AddDays(1);
            strsql = strsql + " and ChallanDate <='" + todate12 + "'";
        }

        if (fromdate != "" && todate != "")
        {
            strsql = strsql + " and ChallanDate >='" + fromdate + "' and ChallanDate <='" + Convert.ToDateTime(todate).AddDays(1).ToString() + "'";
        }

        if (custid != 0)
        {
            strsql = strsql + " and tbcust.CustID=" + custid;
        }

        if (sampleno != "" && sampleno != "null")
        {
            strsql = strsql + " and ItemNm like '%" + sampleno + "%'";
        }

        // The status mapping matches InternalReport. Office Staff "All" therefore has no status
        // clause here, unlike in checkTestedStatus.
        if (status != "" && status != "null" && status != "All")
        {
            if (Convert.ToString(Session["UserRole"]) == "Reviewing Officer")
            {
                if (status == "Pending")
                {

                    strsql = strsql + " and Status='Tested'";
                }
                else
                {

                    strsql = strsql + " and Status='" + status + "'";
                }
            }
            else if (Convert.ToString(Session["UserRole"]) == "Testing Personnel")
            {
                if (status == "Pending")
                {

                    strsql = strsql + " and (Status='Tested' or Status='Released')";
                }
                else
                {

                    strsql = strsql + " and Status='" + status + "'";
                }
            }

            if (Convert.ToString(Session["UserRole"]) == "Office Staff")
            {
                if (status == "Pending")
                {

                    strsql = strsql + " and (Status='Released')";
                }
                else
                {

                    strsql = strsql + " and Status='" + status + "'";
                }
            }
        }

        if (strCustnm != "" && strCustnm != "null")
        {
            strsql = strsql + " and CustNm like '%" + strCustnm + "%'";
        }

        dbobj.dbManager.Open();
        DataSet ds = dbobj.dbManager.ExecuteDataSet(System.Data.CommandType.Text, strsql);
        // As in InternalReport, an empty result shows lblMsg. Otherwise each challan appends its
        // certificate tables to divCustom in query order.
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                lblMsg.Visible = false;
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    BindSampleCustomReport(Convert.ToInt32(ds.Tables[0].Rows[i]["ChallanID"]));

                }
            }
            else
            {
                lblMsg.Visible = true;
            }
        }




    }



    /// <summary>
    /// Returns the sample count for an item and test type in two steps. sp_tbSampleTest gives the
    /// item's TestID through output parameters, then sp_tbSampleTestType returns the quantity as a
    /// scalar. It returns 0 when no TestID is found.
    /// </summary>
    public int getQuantity(int ItemID, int testtypeid)
    {
        int qty = 0;
        int TestID = 0;
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(12);

        // These inputs are filler values for the procedure's signature, apart from @flag and
        // @ItemID. The current time is passed for both date parameters.
        dbobj.dbManager.AddParameters(0, "@flag", 3, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(1, "@TestID", 00, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(2, "@TestedDate", System.DateTime.Now, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(3, "@ItemID", ItemID, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(4, "@Result", "", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(5, "@Remark", "", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(6, "@Assignedto", 00, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(7, "@AssignedDate", System.DateTime.Now, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(8, "@Department", "0", ParameterDirection.Input, 0);

        dbobj.dbManager.AddParameters(9, "@ResultId", 00, ParameterDirection.Output, 0);
        dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
        dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);

        // ExecuteNonQuery is used because only the output parameters are wanted. They must be read
        // from Parameters before Close and Dispose.
        dbobj.dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "sp_tbSampleTest");

        // A @ResultId of "1" signals a usable answer, and @OutParaID then holds the TestID as
        // text. For example, ResultId "1" with OutParaID "42" sets TestID to 42; any other
        // ResultId leaves it at 0.
        if (dbobj.dbManager.Parameters[9].Value.ToString().Trim() == "1")
        {
            if (dbobj.dbManager.Parameters[10].Value.ToString().Trim() != "")
            {
                TestID = Convert.ToInt32(dbobj.dbManager.Parameters[10].Value.ToString().Trim());
            }
        }
        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();

        // Skipping the second call when TestID is 0 makes the method return 0, which gives no
        // sample columns in the report grids.
        if (TestID != 0)
        {
            dbobj.dbManager.Open();
            dbobj.dbManager.CreateParameters(7);

            dbobj.dbManager.AddParameters(0, "@flag", 3, ParameterDirection.Input, 0);
            dbobj.dbManager.AddParameters(1, "@TestID", TestID, ParameterDirection.Input, 0);
            dbobj.dbManager.AddParameters(2, "@TestTypeID", testtypeid, ParameterDirection.Input, 0);
            dbobj.dbManager.AddParameters(3, "@Quantity", 00, ParameterDirection.Input, 0);

            dbobj.dbManager.AddParameters(4, "@ResultId", 00, ParameterDirection.Output, 0);
            dbobj.dbManager.AddParameters(5, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
            dbobj.dbManager.AddParameters(6, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);

            // The scalar is converted with Convert.ToInt32, so a null scalar gives 0, while
            // non-numeric text or DBNull throws.
            qty = Convert.ToInt32(dbobj.dbManager.ExecuteScalar(CommandType.StoredProcedure, "sp_tbSampleTestType"));
            dbobj.dbManager.Close();
            dbobj.dbManager.Dispose();
        }
        return qty;
    }
    /// <summary>
    /// Returns the test-method name for a test and test type from sp_tbTestMethod. The reader is
    /// drained and the last row's TestMethodNm wins, including an empty one; no rows gives an empty
    /// string.
    /// </summary>
    public string getTestMethod(int testid, int testtypeid)
    {
        string testmethodname = "";
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(12);

        // Only @flag, @TestID and @TestTypeId carry real criteria. The remaining inputs, including
        // the "Satisfactory" and "--" texts, are filler values the procedure's signature requires.
        dbobj.dbManager.AddParameters(0, "@flag", 3, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(1, "@TestMethodID", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(2, "@TestID", testid, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(3, "@TestTypeId", testtypeid, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(4, "@Remark", "Satisfactory", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(5, "@UserID", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(6, "@Observation", "--", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(7, "@AssignedToRole", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(8, "@TestTypeStatus", "0", ParameterDirection.Input, 0);

        dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
        dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
        dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);

        dbobj.dbManager.ExecuteReader(CommandType.StoredProcedure, "sp_tbTestMethod");
        // Every row overwrites testmethodname, so when the procedure returns several methods only
        // the last is shown.
        while (dbobj.dbManager.DataReader.Read())
        {
            testmethodname = dbobj.dbManager.DataReader["TestMethodNm"].ToString();
        }

        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();
        return testmethodname;
    }


    public string getTesterName(int testid, int testtypeid)
    {
        string testername = "";
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(12);

        dbobj.dbManager.AddParameters(0, "@flag", 7, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(1, "@TestMethodID", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(2, "@TestID", testid, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(3, "@TestTypeId", testtypeid, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(4, "@Remark", "Satisfactory", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(5, "@UserID", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(6, "@Observation", "--", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(7, "@AssignedToRole", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(8, "@TestTypeStatus", "0", ParameterDirection.Input, 0);

        dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
        dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
        dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);

        dbobj.dbManager.ExecuteReader(CommandType.StoredProcedure, "sp_tbTestMethod");
        while (dbobj.dbManager.DataReader.Read())
        {
            // Empty names are skipped, so a trailing row with no user does not erase a name found
            // earlier.
            if (dbobj.dbManager.DataReader["UserNm"].ToString() != "")
            {
                testername = dbobj.dbManager.DataReader["UserNm"].ToString();
            }
        }

        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();
        return testername;
    }

    /// <summary>
    /// Same procedure and inputs as getTesterName, but it collects the Remark column. The last
    /// non-empty remark is returned, or an empty string when none exists.
    /// </summary>
    public string getTestRemark(int testid, int testtypeid)
    {
        string testremark = "";
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(12);

        dbobj.dbManager.AddParameters(0, "@flag", 7, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(1, "@TestMethodID", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(2, "@TestID", testid, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(3, "@TestTypeId", testtypeid, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(4, "@Remark", "Satisfactory", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(5, "@UserID", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(6, "@Observation", "--", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(7, "@AssignedToRole", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(8, "@TestTypeStatus", "0", ParameterDirection.Input, 0);

        dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
        dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
        dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);

        dbobj.dbManager.ExecuteReader(CommandType.StoredProcedure, "sp_tbTestMethod");
        while (dbobj.dbManager.DataReader.Read())
        {
            if (dbobj.dbManager.DataReader["Remark"].ToString() != "")
            {
                testremark = dbobj.dbManager.DataReader["Remark"].ToString();
            }
        }

        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();
        return testremark;
    }


    /// <summary>
    /// Builds a simpler certificate-style layout for each item of a challan: header rows with fixed
    /// party and specification text, then one block per test type with units, numbered result
    /// columns and ranges. Its range rules differ from BindReport's, since it checks only for empty
    /// bounds.
    /// </summary>
    public void BindSampleInternalReport(int challanID)
    {

        string strcno = "";
        string strchallandate = "";
        string strSampledesc = "";


        // Reads only the customer challan number and the formatted challan date. The customer and
        // specification shown below are fixed text, not values from this challan.
        string stselect = "select Cust_ChallanNo,REPLACE(CONVERT(VARCHAR(11), ChallanDate, 106), ' ', '-')as  ChallanDate "
                               + " from tbChallanMaster tbch where  tbch.challanid=" + challanID;

        dbobj.dbManager.Open();
        dbobj.dbManager.ExecuteReader(CommandType.Text, stselect);
        if (dbobj.dbManager.DataReader.Read())
        {
            if (Convert.ToString(dbobj.dbManager.DataReader["Cust_Challanno"]) != "")
            {
                strcno = Convert.ToString(dbobj.dbManager.DataReader["Cust_Challanno"]);
            }
            if (Convert.ToString(dbobj.dbManager.DataReader["ChallanDate"]) != "")
            {
                strchallandate = Convert.ToString(dbobj.dbManager.DataReader["ChallanDate"]);
            }
        }

        int itemid = 0;
        string strItemName = "";
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(15);

        dbobj.dbManager.AddParameters(0, "@flag", 15, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(1, "@ItemID", 00, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(2, "@ChallanID", challanID, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(3, "@ItemNm", "", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(4, "@ItemDescription", "", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(5, "@Qty", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(6, "@Returnable", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(7, "@Specification", "", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(8, "@Grade", "", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(9, "@Status", "Tested", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(10, "@SpecimenID", 00, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(11, "@RegistrationDate", System.DateTime.Now, ParameterDirection.Input, 0);

        dbobj.dbManager.AddParameters(12, "@ResultId", 00, ParameterDirection.Output, 0);
        dbobj.dbManager.AddParameters(13, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
        dbobj.dbManager.AddParameters(14, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);

        DataSet challanitem = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbChallanItem");
        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();

        if (challanitem.Tables.Count > 0)
        {
            if (challanitem.Tables[0].Rows.Count > 0)
            {
                // Item id, name and description keep the previous row's values when a row's column
                // is empty. Here the description is guarded too, so an empty one repeats the
                // previous item's text.
                for (int k = 0; k < challanitem.Tables[0].Rows.Count; k++)
                {
                    if (Convert.ToString(challanitem.Tables[0].Rows[k]["ItemID"]) != "")
                    {
                        itemid = Convert.ToInt32(challanitem.Tables[0].Rows[k]["ItemID"]);
                    }

                    if (Convert.ToString(challanitem.Tables[0].Rows[k]["ItemNm"]) != "")
                    {
                        strItemName = Convert.ToString(challanitem.Tables[0].Rows[k]["ItemNm"]);

                    }

                    if (Convert.ToString(challanitem.Tables[0].Rows[k]["ItemDescription"]) != "")
                    {
                        strSampledesc = Convert.ToString(challanitem.Tables[0].Rows[k]["ItemDescription"]);
                    }

                    // Each item gets its own protable. The test-type sections below are appended
                    // to it after it has already been placed in divCustom, which still renders
                    // because divCustom holds the same object.
                    HtmlTable protable = new HtmlTable();
                    protable.Width = "99%";
                    protable.Style.Add("border-collapse", "collapse");
                    protable.CellPadding = 0;
                    protable.CellSpacing = 0;
                    HtmlTableRow htmlTR = new HtmlTableRow();
                    HtmlTableCell htmlTDPanel = new HtmlTableCell();
                    HtmlTableCell htmlTDPanel1 = new HtmlTableCell();

                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    htmlTDPanel1.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Align = "left";
                    htmlTDPanel.InnerHtml = "<b>Certificate No:</b>";
                    htmlTR.Controls.Add(htmlTDPanel);

                    htmlTDPanel1.Align = "left";
                    htmlTDPanel1.InnerHtml = "<b>" + strItemName + "</b>";
                    htmlTR.Controls.Add(htmlTDPanel1);
                    protable.Controls.Add(htmlTR);


                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel1 = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    htmlTDPanel1.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Align = "left";
                    htmlTDPanel.InnerHtml = "<b>Date:</b>";
                    htmlTR.Controls.Add(htmlTDPanel);
                    htmlTDPanel1.Align = "center";

                    // This layout always prints the current server date. It never looks up a
                    // stored report date.
                    DateTime dt = System.DateTime.Now;

                    htmlTDPanel1.Style.Add("font-weight", "bold");
                    htmlTDPanel1.InnerHtml = "</b>" + dt.ToString("dd-MMM-yyyy") + "</b>";

                    htmlTR.Controls.Add(htmlTDPanel1);
                    protable.Controls.Add(htmlTR);

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel1 = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    htmlTDPanel1.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Align = "left";
                    htmlTDPanel.InnerHtml = "<b>Party's Name & Add.</b>";
                    htmlTR.Controls.Add(htmlTDPanel);
                    htmlTDPanel1.Align = "left";
                    // The party name and address are fixed literal HTML, identical for every
                    // challan this method renders.
                    htmlTDPanel1.InnerHtml = "<b>" + "M/s.Fabrikam Industries <br>Unit 5, Example Industrial Estate, Example City." + "</b>";
                    htmlTDPanel1.ColSpan = 3;
                    htmlTR.Controls.Add(htmlTDPanel1);

                    protable.Controls.Add(htmlTR);

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel1 = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    htmlTDPanel1.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Align = "left";
                    htmlTDPanel.InnerHtml = "<b>Challan No:</b>";
                    htmlTR.Controls.Add(htmlTDPanel);

                    htmlTDPanel1.Align = "left";
                    htmlTDPanel1.InnerHtml = "<b>" + strcno + "</b>";
                    htmlTR.Controls.Add(htmlTDPanel1);

                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel1 = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    htmlTDPanel1.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Align = "left";
                    htmlTDPanel.InnerHtml = "<b>Date:</b>";
                    htmlTR.Controls.Add(htmlTDPanel);
                    htmlTDPanel1.Align = "left";
                    htmlTDPanel1.InnerHtml = "<b>" + strchallandate + "</b>";
                    htmlTR.Controls.Add(htmlTDPanel1);

                    protable.Controls.Add(htmlTR);

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel1 = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    htmlTDPanel1.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Align = "left";
                    htmlTDPanel.InnerHtml = "<b>Sample Described as :</b>";
                    htmlTR.Controls.Add(htmlTDPanel);

                    htmlTDPanel1.Align = "left";
                    htmlTDPanel1.InnerHtml = "<b>" + strSampledesc + "</b>";
                    htmlTDPanel1.ColSpan = 3;
                    htmlTR.Controls.Add(htmlTDPanel1);
                    protable.Controls.Add(htmlTR);

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel1 = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    htmlTDPanel1.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Align = "left";
                    htmlTDPanel.InnerHtml = "<b>Specification:</b>";
                    htmlTR.Controls.Add(htmlTDPanel);

                    htmlTDPanel1.Align = "left";
                    // The specification line is fixed literal text, not read from the item's
                    // specification.
                    htmlTDPanel1.InnerHtml = "<b>EN-10222-5:1999 Gr.X2CrNiMo17-12-2 (1.4404)</b>";
                    htmlTDPanel1.ColSpan = 3;
                    htmlTR.Controls.Add(htmlTDPanel1);
                    protable.Controls.Add(htmlTR);

                    divCustom.Controls.Add(protable);

                    // testmtable only receives the closing signature row below. It is added to
                    // divCustom after protable, so it prints after all test sections.
                    HtmlTable testmtable = new HtmlTable();
                    testmtable.Style.Add("border-collapse", "collapse");
                    testmtable.Width = "99%";
                    testmtable.BgColor = "red";
                    testmtable.CellPadding = 0;
                    testmtable.CellSpacing = 0;
                    HtmlTableRow rowtestm = new HtmlTableRow();
                    HtmlTableCell celltestm = new HtmlTableCell();
                    HtmlTableRow rowtest = new HtmlTableRow();
                    HtmlTableCell celltest = new HtmlTableCell();
                    HtmlTableCell celltest1 = new HtmlTableCell();


                    // This @flag mode of sp_tbSampleTestDetails is the one used by both
                    // certificate layouts, while BindReport uses another mode for the same list of
                    // test types.
                    dbobj.dbManager.Open();
                    dbobj.dbManager.CreateParameters(11);

                    dbobj.dbManager.AddParameters(0, "@flag", 12, ParameterDirection.Input, 0);
                    dbobj.dbManager.AddParameters(1, "@TestID", "0", ParameterDirection.Input, 0);
                    dbobj.dbManager.AddParameters(2, "@ItemID", itemid, ParameterDirection.Input, 0);
                    dbobj.dbManager.AddParameters(3, "@ParaID", "0", ParameterDirection.Input, 0);
                    dbobj.dbManager.AddParameters(4, "@TestTypeID", "0", ParameterDirection.Input, 0);
                    dbobj.dbManager.AddParameters(5, "@SampleIterationNo", "0", ParameterDirection.Input, 0);
                    dbobj.dbManager.AddParameters(6, "@Result", "", ParameterDirection.Input, 0);
                    dbobj.dbManager.AddParameters(7, "@Remark", "", ParameterDirection.Input, 0);

                    dbobj.dbManager.AddParameters(8, "@ResultId", 00, ParameterDirection.Output, 0);
                    dbobj.dbManager.AddParameters(9, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
                    dbobj.dbManager.AddParameters(10, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);

                    DataSet testdetails = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbSampleTestDetails");
                    dbobj.dbManager.Close();
                    dbobj.dbManager.Dispose();

                    HtmlTableRow rowpara = new HtmlTableRow();
                    HtmlTableCell cellpara = new HtmlTableCell();
                    HtmlTable paratable = new HtmlTable();

                    if (testdetails.Tables.Count > 0)
                    {
                        if (testdetails.Tables[0].Rows.Count > 0)
                        {

                            int testid = 0;
                            int testtypeid = 0;
                            int qty = 0;
                            for (int i = 0; i < testdetails.Tables[0].Rows.Count; i++)
                            {
                                string testmethod = "";
                                if (Convert.ToString(testdetails.Tables[0].Rows[i]["TestID"]) != "")
                                {
                                    testid = Convert.ToInt32(testdetails.Tables[0].Rows[i]["TestID"]);
                                }
                                if (Convert.ToString(testdetails.Tables[0].Rows[i]["TestTypeID"]) != "")
                                {
                                    testtypeid = Convert.ToInt32(testdetails.Tables[0].Rows[i]["TestTypeID"]);
                                }
                                // Sample count for the item and test type sets how many numbered
                                // Result columns the header row gets.
                                qty = getQuantity(itemid, testtypeid);

                                #region test Method

                                htmlTR = new HtmlTableRow();
                                htmlTDPanel = new HtmlTableCell();
                                htmlTDPanel1 = new HtmlTableCell();
                                htmlTDPanel.Attributes.Add("class", "myReportFont");
                                htmlTDPanel1.Attributes.Add("class", "myReportFont");
                                htmlTDPanel.Align = "left";
                                htmlTDPanel.InnerHtml = "<b>Test Method :</b>";
                                htmlTR.Controls.Add(htmlTDPanel);

                                htmlTDPanel1.Align = "left";
                                // As in BindReport, both ids must be non-zero for a lookup.
                                // testmethod is reset on each pass, so a skipped lookup prints an
                                // empty method.
                                if (testid != 0 && testtypeid != 0)
                                {
                                    testmethod = getTestMethod(testid, testtypeid);
                                }
                                htmlTDPanel1.InnerHtml = "<b> " + testmethod + "</b>";
                                htmlTDPanel1.ColSpan = 3;
                                htmlTR.Controls.Add(htmlTDPanel1);
                                protable.Controls.Add(htmlTR);
                                #endregion

                                // Each test type gets a new paratable whose header row is Lab Ref,
                                // Unit, Result1..ResultN, then R/V. R/V is always shown in this
                                // layout.
                                rowtestm = new HtmlTableRow();
                                celltestm = new HtmlTableCell();
                                paratable = new HtmlTable();
                                paratable.Style.Add("border-collapse", "collapse");
                                paratable.Width = "100%";
                                celltestm.InnerHtml = "<b>Lab Ref : -> </b>";
                                celltestm.Attributes.Add("class", "myReportFont");
                                rowtestm.Style.Add("background-color", "#B87333");
                                rowtestm.Controls.Add(celltestm);

                                celltestm = new HtmlTableCell();
                                celltestm.Attributes.Add("class", "myReportFont");
                                celltestm.Align = "center";
                                celltestm.InnerHtml = "<b>Unit</b>";
                                rowtestm.Controls.Add(celltestm);
                                // The header row is added to paratable here and again at the end
                                // of the header. Because a second Add moves the control instead of
                                // copying it, the header appears once, before the parameter rows.
                                paratable.Controls.Add(rowtestm);

                                for (int j = 1; j <= qty; j++)
                                {
                                    celltestm = new HtmlTableCell();
                                    celltestm.Attributes.Add("class", "myReportFont");
                                    celltestm.Align = "center";
                                    celltestm.InnerHtml = "<b>Result" + j.ToString() + "</b>";
                                    rowtestm.Controls.Add(celltestm);
                                }
                                celltestm = new HtmlTableCell();
                                celltestm.Attributes.Add("class", "myReportFont");
                                celltestm.Align = "center";
                                celltestm.InnerHtml = "<b>R/V</b>";
                                rowtestm.Controls.Add(celltestm);
                                paratable.Controls.Add(rowtestm);

                                // rowpara is one protable row whose single four-column cell
                                // (cellpara) holds this test type's paratable.
                                rowpara = new HtmlTableRow();
                                cellpara = new HtmlTableCell();
                                cellpara.ColSpan = 4;

                                rowtest = new HtmlTableRow();
                                celltest1 = new HtmlTableCell();
                                celltest1.Attributes.Add("class", "myReportFont");
                                celltest1.Align = "left";
                                celltest1.Style.Add("font-weight", "bold");
                                celltest1.ColSpan = 4;
                                // The test-type name row goes into protable before rowpara, so the
                                // name prints above its grid.
                                celltest1.InnerHtml = Convert.ToString(testdetails.Tables[0].Rows[i]["TestTypeNm"]);
                                rowtest.Controls.Add(celltest1);
                                protable.Controls.Add(rowtest);

                                DataSet testpara = new DataSet();
                                dbobj.dbManager.Open();
                                dbobj.dbManager.CreateParameters(12);

                                // This layout asks sp_tbTestParaMaster for its parameters with a
                                // different @flag than BindReport, and reads a Unit column from
                                // the result.
                                dbobj.dbManager.AddParameters(0, "@flag", 10, ParameterDirection.Input, 0);
                                dbobj.dbManager.AddParameters(1, "@ParaID", itemid, ParameterDirection.Input, 0);
                                dbobj.dbManager.AddParameters(2, "@ParaNm", "temp", ParameterDirection.Input, 0);
                                dbobj.dbManager.AddParameters(3, "@ParaNomenclature", "temp", ParameterDirection.Input, 0);
                                dbobj.dbManager.AddParameters(4, "@ParaDescription", "temp", ParameterDirection.Input, 0);
                                dbobj.dbManager.AddParameters(5, "@TestTypeID", testtypeid, ParameterDirection.Input, 0);
                                dbobj.dbManager.AddParameters(6, "@Unit", "", ParameterDirection.Input, 0);
                                dbobj.dbManager.AddParameters(7, "@ParaDataType", "", ParameterDirection.Input, 0);
                                dbobj.dbManager.AddParameters(8, "@SetAsDefault", "0", ParameterDirection.Input, 0);

                                dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
                                dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
                                dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);

                                testpara = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbTestParaMaster");
                                dbobj.dbManager.Close();
                                dbobj.dbManager.Dispose();

                                for (int j = 0; j < testpara.Tables[0].Rows.Count; j++)
                                {
                                    rowtest = new HtmlTableRow();

                                    celltest = new HtmlTableCell();
                                    celltest.Attributes.Add("class", "myReportFont");
                                    celltest.Align = "left";
                                    celltest.InnerHtml = Convert.ToString(testpara.Tables[0].Rows[j]["ParaNm"]);
                                    rowtest.Controls.Add(celltest);

                                    celltest = new HtmlTableCell();
                                    celltest.Attributes.Add("class", "myReportFont");
                                    celltest.Align = "center";
                                    // An empty unit prints "--", so the unit column never
                                    // collapses.
                                    if (Convert.ToString(testpara.Tables[0].Rows[j]["Unit"]) != "")
                                    {
                                        celltest.InnerHtml = Convert.ToString(testpara.Tables[0].Rows[j]["Unit"]);
                                    }
                                    else
                                    {
                                        celltest.InnerHtml = "--";
                                    }
                                    rowtest.Controls.Add(celltest);

                                    dbobj.dbManager.Open();
                                    dbobj.dbManager.CreateParameters(11);

                                    dbobj.dbManager.AddParameters(0, "@flag", 11, ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(1, "@TestID", "0", ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(2, "@ItemID", itemid, ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(3, "@ParaID", Convert.ToInt32(testpara.Tables[0].Rows[j]["ParaID"]), ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(4, "@TestTypeID", testtypeid, ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(5, "@SampleIterationNo", "0", ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(6, "@Result", "", ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(7, "@Remark", "", ParameterDirection.Input, 0);

                                    dbobj.dbManager.AddParameters(8, "@ResultId", 00, ParameterDirection.Output, 0);
                                    dbobj.dbManager.AddParameters(9, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
                                    dbobj.dbManager.AddParameters(10, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);

                                    DataSet paradetail = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbSampleTestDetails");
                                    dbobj.dbManager.Close();
                                    dbobj.dbManager.Dispose();

                                    if (paradetail.Tables.Count > 0)
                                    {
                                        if (paradetail.Tables[0].Rows.Count > 0)
                                        {
                                            for (int m = 0; m < paradetail.Tables[0].Rows.Count; m++)
                                            {

                                                // Every matched result is parsed with
                                                // Convert.ToDecimal regardless of ParaDataType. In
                                                // this layout a text result on any parameter throws
                                                // FormatException.
                                                if (Convert.ToInt32(testpara.Tables[0].Rows[j]["ParaID"]) == Convert.ToInt32(paradetail.Tables[0].Rows[m]["ParaID"]))
                                                {
                                                    celltest1 = new HtmlTableCell();
                                                    celltest1.Attributes.Add("class", "myReportFont");
                                                    celltest1.Align = "center";

                                                    if (Convert.ToString(paradetail.Tables[0].Rows[m]["Result"]) != "")
                                                    {
                                                        celltest1.InnerHtml = Convert.ToDecimal(paradetail.Tables[0].Rows[m]["Result"]).ToString();
                                                    }
                                                    else
                                                    {
                                                        celltest1.InnerHtml = "-NA-";
                                                    }
                                                    rowtest.Controls.Add(celltest1);

                                                }
                                                // These Adds run for every result row, matched or
                                                // not. Each one moves the same row, table and cell
                                                // to the end of their parents, so each appears once
                                                // in its final position.
                                                paratable.Controls.Add(rowtest);
                                                cellpara.Controls.Add(paratable);
                                                rowpara.Controls.Add(cellpara);
                                                protable.Controls.Add(rowpara);

                                            }
                                        }
                                        else
                                        {
                                            // With no result rows at all, qty "-NA-" cells keep
                                            // the parameter row aligned with the numbered Result
                                            // headers.
                                            for (int col = 0; col < qty; col++)
                                            {
                                                celltest1 = new HtmlTableCell();
                                                celltest1.Attributes.Add("class", "myReportFont");
                                                celltest1.Align = "center";
                                                celltest1.InnerHtml = "-NA-";
                                                rowtest.Controls.Add(celltest1);
                                            }
                                        }
                                    }

                                    celltest = new HtmlTableCell();
                                    celltest.Align = "center";
                                    celltest.Attributes.Add("class", "myReportFont");
                                    // Here only empty strings count as missing. Min 1.500 with Max
                                    // 3.000 gives "1.500 To 3.000", Min only gives "1.500 Min.",
                                    // Max only gives "3.000 Max.", and neither gives "--"; a
                                    // stored "0.000" prints as a real bound.
                                    if (Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) != "" && Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]) != "")
                                    {
                                        celltest.InnerHtml = Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) + "   To   " + Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]);
                                    }
                                    else if (Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) != "" && Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]) == "")
                                    {
                                        celltest.InnerHtml = Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) + " Min.";
                                    }
                                    else if (Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) == "" && Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]) != "")
                                    {
                                        celltest.InnerHtml = Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]) + " Max.";
                                    }
                                    else
                                    {
                                        celltest.InnerHtml = "--";
                                    }
                                    rowtest.Controls.Add(celltest);
                                    paratable.Controls.Add(rowtest);
                                    cellpara.Controls.Add(paratable);
                                    rowpara.Controls.Add(cellpara);

                                }

                                // Placing rowpara in protable after all parameter rows also covers
                                // a test type with no parameters, in which case cellpara is empty.
                                protable.Controls.Add(rowpara);

                                htmlTR = new HtmlTableRow();
                                htmlTDPanel = new HtmlTableCell();
                                htmlTDPanel1 = new HtmlTableCell();
                                htmlTDPanel.Attributes.Add("class", "myReportFont");
                                htmlTDPanel1.Attributes.Add("class", "myReportFont");
                                htmlTDPanel.Align = "left";
                                htmlTDPanel.InnerHtml = "<b>Remark:</b>";
                                htmlTR.Controls.Add(htmlTDPanel);
                                htmlTDPanel1.Align = "left";
                                // The Remark row of this layout prints the tester name returned by
                                // getTesterName, not the test remark.
                                htmlTDPanel1.InnerHtml = "<b>" + getTesterName(testid, testtypeid) + "</b>";
                                htmlTDPanel1.ColSpan = 3;

                                htmlTR.Controls.Add(htmlTDPanel1);
                                protable.Controls.Add(htmlTR);
                            }
                        }
                    }

                    // Closing signature row with a fixed label and "Checked By". It is added once
                    // per item after all test sections.
                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel1 = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    htmlTDPanel1.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Align = "left";
                    htmlTDPanel.InnerHtml = "<b>For CONTOSO TEST LABS:</b>";
                    htmlTR.Controls.Add(htmlTDPanel);

                    htmlTDPanel1.Align = "right";
                    htmlTDPanel1.InnerHtml = "<b>Checked By :</b>";
                    htmlTDPanel1.ColSpan = 3;
                    htmlTR.Controls.Add(htmlTDPanel1);
                    testmtable.Controls.Add(htmlTR);

                    divCustom.Controls.Add(testmtable);
                }
            }
        }

    }
    /// <summary>
    /// Builds the released-certificate layout for each item of a challan. Customer, specification
    /// and grade come from one joined query, and the report date comes from the item's Released
    /// date. It then adds per-test grids with units, per-sample results and ranges, a remark row, a
    /// conformance sentence naming the specification and grade, a signature row and a page break.
    /// </summary>
    public void BindSampleCustomReport(int challanID)
    {

        string strRemark = "";
        string strcno = "";
        string strchallandate = "";
        string stCustomernm = "";
        string CustomerAddress = "";
        string strSampledesc = "";
        string strSpecname = "";
        string strGradecode = "";

        // Inner joins to specification and grade mean a challan whose items lack a matching
        // specification or grade returns no row. In that case the customer, specification and
        // grade strings stay empty.
        string stselect = "select Cust_ChallanNo,REPLACE(CONVERT(VARCHAR(11), Cust_Challandate, 106), ' ', '-')as  Cust_Challandate"
                              + ",CustNm,CustAddress,SpecNm,Gradecode,grade  from tbChallanMaster tbch inner join tbChallanItem tbi on tbi.ChallanID=tbch.ChallanID  inner join tbCustMaster tbcust on tbch.CustID=tbcust.CustID"
                              + " inner join tbSpecification tbsp on tbi.Specification=tbsp.SpecID"
                              + " inner join tbGradeMaster tbg on  tbg.SpecID=tbsp.SpecID and  gradeid in(select top 10 * from split(Grade,',')) where  tbch.challanid=" + challanID;
        // GROUP BY collapses the rows repeated by the item and grade joins. Only the first grouped
        // row is read below, so with several specifications or grades a single combination is
        // printed.
        stselect = stselect + " group by Cust_ChallanNo, Cust_ChallanDate ,CustNm,CustAddress,SpecNm,Gradecode,grade";
        dbobj.dbManager.Open();
        dbobj.dbManager.ExecuteReader(CommandType.Text, stselect);
        // Fields come from the customer's challan date (Cust_Challandate), not the internal
        // ChallanDate used in the other layouts.
        if (dbobj.dbManager.DataReader.Read())
        {
            if (Convert.ToString(dbobj.dbManager.DataReader["Cust_Challanno"]) != "")
            {
                strcno = Convert.ToString(dbobj.dbManager.DataReader["Cust_Challanno"]);
            }
            if (Convert.ToString(dbobj.dbManager.DataReader["Cust_Challandate"]) != "")
            {
                strchallandate = Convert.ToString(dbobj.dbManager.DataReader["Cust_Challandate"]);
            }
            if (Convert.ToString(dbobj.dbManager.DataReader["CustNm"]) != "")
            {
                stCustomernm = Convert.ToString(dbobj.dbManager.DataReader["CustNm"]);
            }
            if (Convert.ToString(dbobj.dbManager.DataReader["CustAddress"]) != "")
            {
                CustomerAddress = Convert.ToString(dbobj.dbManager.DataReader["CustAddress"]);
                // As in BindReport, the address is appended straight after the name with no
                // separator.
                stCustomernm = stCustomernm + CustomerAddress;
            }
            // Specification and grade fall back to "--" when the row has them empty. If no row was
            // read at all they stay empty strings.
            if (Convert.ToString(dbobj.dbManager.DataReader["SpecNm"]) != "")
            {
                strSpecname = Convert.ToString(dbobj.dbManager.DataReader["SpecNm"]);

            }
            else
            {
                strSpecname = "--";
            }
            if (Convert.ToString(dbobj.dbManager.DataReader["GradeCode"]) != "")
            {
                strGradecode = Convert.ToString(dbobj.dbManager.DataReader["GradeCode"]);


            }
            else
            {
                strGradecode = "--";
            }

        }
        // The reader is closed here before the manager is reopened for the item list.
        dbobj.dbManager.Close();

        int itemid = 0;
        string strItemName = "";
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(15);

        // The item list uses a different @flag mode of sp_tbChallanItem than BindReport. @Status
        // is still "Tested" here even though the report date below is looked up for "Released".
        dbobj.dbManager.AddParameters(0, "@flag", 14, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(1, "@ItemID", 00, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(2, "@ChallanID", challanID, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(3, "@ItemNm", "", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(4, "@ItemDescription", "", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(5, "@Qty", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(6, "@Returnable", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(7, "@Specification", "", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(8, "@Grade", "", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(9, "@Status", "Tested", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(10, "@SpecimenID", 00, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(11, "@RegistrationDate", System.DateTime.Now, ParameterDirection.Input, 0);

        dbobj.dbManager.AddParameters(12, "@ResultId", 00, ParameterDirection.Output, 0);
        dbobj.dbManager.AddParameters(13, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
        dbobj.dbManager.AddParameters(14, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);

        DataSet challanitem = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbChallanItem");
        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();

        if (challanitem.Tables.Count > 0)
        {
            if (challanitem.Tables[0].Rows.Count > 0)
            {
                // As elsewhere, item id and name keep the previous row's values when a row's
                // column is empty. The description is reset to "--" for empty rows instead.
                for (int k = 0; k < challanitem.Tables[0].Rows.Count; k++)
                {
                    string reportdate = "";

                    if (Convert.ToString(challanitem.Tables[0].Rows[k]["ItemID"]) != "")
                    {
                        itemid = Convert.ToInt32(challanitem.Tables[0].Rows[k]["ItemID"]);
                    }

                    if (Convert.ToString(challanitem.Tables[0].Rows[k]["ItemNm"]) != "")
                    {
                        strItemName = Convert.ToString(challanitem.Tables[0].Rows[k]["ItemNm"]);

                    }


                    if (Convert.ToString(challanitem.Tables[0].Rows[k]["ItemDescription"]) != "")
                    {
                        strSampledesc = Convert.ToString(challanitem.Tables[0].Rows[k]["ItemDescription"]);

                    }
                    else
                    {
                        strSampledesc = "--";
                    }


                    // Asks for the item's Released date. An empty result falls back to today's
                    // date in the header below.
                    reportdate = getReportDate(itemid, "Released");

                    #region Cert Details
                    // protable holds this item's certificate header and, later, every test
                    // section. It is placed in divCustom before the test sections are built, which
                    // works because the control is added by reference.
                    HtmlTable protable = new HtmlTable();
                    protable.Width = "99%";
                    protable.Style.Add("border-collapse", "collapse");
                    protable.CellPadding = 0;
                    protable.CellSpacing = 0;
                    HtmlTable innertable = new HtmlTable();
                    innertable.Border = 0;
                    innertable.Width = "100%";
                    innertable.Style.Add("border-collapse", "collapse");
                    HtmlTableRow htmlTR = new HtmlTableRow();
                    HtmlTableCell htmlTDPanel = new HtmlTableCell();
                    HtmlTableRow rowtr = new HtmlTableRow();
                    HtmlTableCell celltd = new HtmlTableCell();
                    HtmlTableCell celltd1 = new HtmlTableCell();

                    // The first row is a 25px blank spacer spanning four columns. The header rows
                    // below lay out as label/value pairs across those four columns.
                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.Align = "Center";
                    htmlTDPanel.InnerHtml = "&nbsp;";
                    htmlTDPanel.ColSpan = 4;
                    htmlTDPanel.Height = "25px";
                    htmlTR.Controls.Add(htmlTDPanel);
                    protable.Controls.Add(htmlTR);


                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    celltd1 = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    celltd1.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Align = "left";
                    // The certificate number printed is the item name.
                    htmlTDPanel.InnerHtml = "Certificate No:";
                    htmlTDPanel.Style.Add("font-weight", "bold");
                    htmlTDPanel.Width = "30%";
                    htmlTR.Controls.Add(htmlTDPanel);

                    celltd1.Align = "left";
                    celltd1.Width = "30%";
                    celltd1.InnerHtml = strItemName;
                    celltd1.Style.Add("font-weight", "bold");
                    htmlTR.Controls.Add(celltd1);
                    protable.Controls.Add(htmlTR);
                    htmlTDPanel = new HtmlTableCell();
                    celltd1 = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    celltd1.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Align = "left";
                    htmlTDPanel.InnerHtml = "Date:";
                    htmlTDPanel.Style.Add("font-weight", "bold");
                    htmlTDPanel.Width = "10%";
                    htmlTR.Controls.Add(htmlTDPanel);
                    celltd1.Align = "left";

                    DateTime dt = System.DateTime.Now;
                    celltd1.Style.Add("font-weight", "bold");
                    // Stored Released date if present, otherwise the server's current date
                    // formatted dd-MMM-yyyy.
                    if (reportdate == "")
                    {
                        celltd1.InnerHtml = dt.ToString("dd-MMM-yyyy");
                    }
                    else
                    {
                        celltd1.InnerHtml = reportdate;
                    }

                    htmlTR.Controls.Add(celltd1);
                    protable.Controls.Add(htmlTR);

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    celltd1 = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    celltd1.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Align = "left";
                    htmlTDPanel.InnerHtml = "Party's Name & Add.";
                    htmlTR.Controls.Add(htmlTDPanel);

                    celltd1.Align = "left";
                    celltd1.Style.Add("font-weight", "bold");
                    // Name and address come from the joined query and are inserted as raw HTML.
                    celltd1.InnerHtml = stCustomernm;
                    celltd1.ColSpan = 3;
                    htmlTR.Controls.Add(celltd1);
                    protable.Controls.Add(htmlTR);

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    celltd1 = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    celltd1.Attributes.Add("class", "myReportFont");

                    htmlTDPanel.Align = "left";
                    htmlTDPanel.InnerHtml = "Challan No:";
                    htmlTR.Controls.Add(htmlTDPanel);

                    celltd1.Align = "left";
                    celltd1.InnerHtml = strcno;
                    htmlTR.Controls.Add(celltd1);

                    htmlTDPanel = new HtmlTableCell();
                    celltd1 = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    celltd1.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Align = "left";
                    htmlTDPanel.InnerHtml = "Date:";
                    htmlTDPanel.Width = "10%";
                    htmlTR.Controls.Add(htmlTDPanel);
                    celltd1.Align = "left";
                    celltd1.InnerHtml = strchallandate;
                    htmlTR.Controls.Add(celltd1);
                    protable.Controls.Add(htmlTR);

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    celltd1 = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    celltd1.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Align = "left";
                    htmlTDPanel.InnerHtml = "Sample Described as :";
                    htmlTR.Controls.Add(htmlTDPanel);

                    celltd1.Align = "left";
                    celltd1.InnerHtml = strSampledesc;
                    celltd1.ColSpan = 3;
                    htmlTR.Controls.Add(celltd1);
                    protable.Controls.Add(htmlTR);

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    celltd1 = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    celltd1.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Align = "left";
                    htmlTDPanel.InnerHtml = "Specification:";
                    htmlTR.Controls.Add(htmlTDPanel);

                    // The specification cell is built in two steps into one line. For example,
                    // specification "--" and grade "--" give "--  Gr. --"; if the query returned
                    // no row it reads "  Gr. ".
                    celltd1.Align = "left";
                    celltd1.InnerHtml = strSpecname;
                    celltd1.ColSpan = 3;
                    celltd1.Align = "left";
                    celltd1.InnerHtml = celltd1.InnerHtml + "  Gr. " + strGradecode;
                    celltd1.ColSpan = 3;
                    htmlTR.Controls.Add(celltd1);
                    protable.Controls.Add(htmlTR);

                    divCustom.Controls.Add(protable);
                    #endregion Cert Details

                    #region Test Remark

                    // testmtable collects the footer rows: the conformance remark and the
                    // signature line. It is added to divCustom after protable.
                    HtmlTable testmtable = new HtmlTable();
                    testmtable.Style.Add("border-collapse", "collapse");
                    testmtable.Width = "99%";
                    testmtable.CellPadding = 0;
                    testmtable.CellSpacing = 0;
                    HtmlTableRow rowtestm = new HtmlTableRow();
                    HtmlTableCell celltestm = new HtmlTableCell();
                    HtmlTableRow rowtest = new HtmlTableRow();
                    HtmlTableCell celltest = new HtmlTableCell();
                    HtmlTableCell celltest1 = new HtmlTableCell();


                    // Same @flag mode as BindSampleInternalReport: the list of test types for the
                    // item, each with TestID, TestTypeID and TestTypeNm.
                    dbobj.dbManager.Open();
                    dbobj.dbManager.CreateParameters(11);

                    dbobj.dbManager.AddParameters(0, "@flag", 12, ParameterDirection.Input, 0);
                    dbobj.dbManager.AddParameters(1, "@TestID", "0", ParameterDirection.Input, 0);
                    dbobj.dbManager.AddParameters(2, "@ItemID", itemid, ParameterDirection.Input, 0);
                    dbobj.dbManager.AddParameters(3, "@ParaID", "0", ParameterDirection.Input, 0);
                    dbobj.dbManager.AddParameters(4, "@TestTypeID", "0", ParameterDirection.Input, 0);
                    dbobj.dbManager.AddParameters(5, "@SampleIterationNo", "0", ParameterDirection.Input, 0);
                    dbobj.dbManager.AddParameters(6, "@Result", "", ParameterDirection.Input, 0);
                    dbobj.dbManager.AddParameters(7, "@Remark", "", ParameterDirection.Input, 0);

                    dbobj.dbManager.AddParameters(8, "@ResultId", 00, ParameterDirection.Output, 0);
                    dbobj.dbManager.AddParameters(9, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
                    dbobj.dbManager.AddParameters(10, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);

                    DataSet testdetails = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbSampleTestDetails");
                    dbobj.dbManager.Close();
                    dbobj.dbManager.Dispose();

                    HtmlTableRow testmrowtr = new HtmlTableRow();
                    HtmlTableCell testmceltd = new HtmlTableCell();
                    HtmlTable paratable = new HtmlTable();

                    if (testdetails.Tables.Count > 0)
                    {
                        if (testdetails.Tables[0].Rows.Count > 0)
                        {
                            // A bordered table with only a bottom rule, holding one empty cell. It
                            // is placed once in protable as a separator before the first test
                            // section, and only when the item has test rows.
                            innertable = new HtmlTable();
                            innertable.Width = "100%";
                            innertable.Border = 1;
                            innertable.CellPadding = 0;
                            innertable.CellSpacing = 0;
                            innertable.Style.Add("border-collapse", "collapse");
                            rowtestm = new HtmlTableRow();
                            celltestm = new HtmlTableCell();
                            celltestm.ColSpan = 4;
                            rowtr = new HtmlTableRow();
                            celltd = new HtmlTableCell();
                            innertable.Style.Add("border-right-style", "none");            //Right Border
                            innertable.Style.Add("border-left-style", "none");             //left border
                            innertable.Style.Add("border-top-style", "none");              //top border
                            innertable.Style.Add("border-bottom-color", "black");
                            rowtr.Controls.Add(celltd);
                            innertable.Controls.Add(rowtr);
                            celltestm.Controls.Add(innertable);
                            rowtestm.Controls.Add(celltestm);
                            protable.Controls.Add(rowtestm);

                            // Declared outside the loop, so a row with an empty id keeps the
                            // previous test type's id for the lookups below.
                            int testid = 0;
                            int testtypeid = 0;
                            for (int i = 0; i < testdetails.Tables[0].Rows.Count; i++)
                            {
                                string testmethod = "";
                                if (Convert.ToString(testdetails.Tables[0].Rows[i]["TestID"]) != "")
                                {
                                    testid = Convert.ToInt32(testdetails.Tables[0].Rows[i]["TestID"]);
                                }
                                if (Convert.ToString(testdetails.Tables[0].Rows[i]["TestTypeID"]) != "")
                                {
                                    testtypeid = Convert.ToInt32(testdetails.Tables[0].Rows[i]["TestTypeID"]);
                                }

                                // Unlike BindSampleInternalReport, this layout's Remark row prints
                                // the stored test remark.
                                strRemark = getTestRemark(testid, testtypeid);

                                int qty = getQuantity(itemid, testtypeid);
                                testmrowtr = new HtmlTableRow();
                                testmceltd = new HtmlTableCell();
                                testmceltd.Attributes.Add("class", "myReportFont");
                                // A new paratable per test type. Its header row holds Lab Ref, a
                                // blank unit column, one column per sample and R/V or a blank
                                // cell.
                                paratable = new HtmlTable();
                                paratable.Style.Add("border-collapse", "collapse");
                                paratable.Width = "100%";
                                testmceltd.InnerHtml = "<b>Lab Ref : -> </b>";
                                testmceltd.Attributes.Add("class", "myReportFont");
                                testmceltd.Width = "25%";
                                testmrowtr.Style.Add("background-color", "#B87333");
                                testmrowtr.Controls.Add(testmceltd);

                                testmceltd = new HtmlTableCell();
                                testmceltd.Attributes.Add("class", "myReportFont");
                                testmceltd.Align = "center";

                                testmceltd.InnerHtml = "<b>&nbsp;</b>";
                                testmrowtr.Controls.Add(testmceltd);
                                paratable.Controls.Add(testmrowtr);

                                // Sample headers are labelled item name, hyphen and index, as in
                                // BindReport. For example, item S12 with qty 2 gives S12-1 and
                                // S12-2.
                                for (int j = 1; j <= qty; j++)
                                {
                                    testmceltd = new HtmlTableCell();
                                    testmceltd.Attributes.Add("class", "myReportFont");
                                    testmceltd.Align = "center";
                                    testmceltd.InnerHtml = "<b>" + strItemName + "-" + j.ToString() + "</b>";
                                    testmrowtr.Controls.Add(testmceltd);
                                }
                                // The header row is added again after its sample cells and once
                                // more after the R/V cell. Each Add moves the same row to the end,
                                // so paratable starts with one complete header row.
                                paratable.Controls.Add(testmrowtr);

                                // R/V shows only when the helper reports a numeric parameter for
                                // the test type; otherwise a 20% blank cell keeps the columns
                                // aligned.
                                if (getAtleastOneNumericParaDataType(testtypeid) != 0)
                                {
                                    testmceltd = new HtmlTableCell();
                                    testmceltd.Attributes.Add("class", "myReportFont");
                                    testmceltd.Align = "center";
                                    testmceltd.InnerHtml = "<b>R/V</b>";
                                    testmrowtr.Controls.Add(testmceltd);
                                }
                                else
                                {
                                    testmceltd = new HtmlTableCell();
                                    testmceltd.Attributes.Add("class", "myReportFont");
                                    testmceltd.Align = "center";
                                    testmceltd.Width = "20%";
                                    testmceltd.InnerHtml = "<b>&nbsp;</b>";
                                    testmrowtr.Controls.Add(testmceltd);

                                }
                                paratable.Controls.Add(testmrowtr);

                                // This container row is replaced at the Test Method region before
                                // use. The row that finally holds paratable is the one created
                                // there.
                                testmrowtr = new HtmlTableRow();
                                testmceltd = new HtmlTableCell();
                                testmceltd.Attributes.Add("class", "myReportFont");
                                testmceltd.ColSpan = 4;

                                // The bold test-type name row is placed in protable before the
                                // method row and the parameter grid.
                                rowtestm = new HtmlTableRow();
                                celltestm = new HtmlTableCell();
                                celltestm.Attributes.Add("class", "myReportFont");
                                celltestm.Align = "left";
                                celltestm.Style.Add("font-weight", "bold");
                                celltestm.ColSpan = 4;
                                celltestm.InnerHtml = Convert.ToString(testdetails.Tables[0].Rows[i]["TestTypeNm"]);
                                rowtestm.Controls.Add(celltestm);
                                protable.Controls.Add(rowtestm);


                                #region Test Method

                                // This container row and its four-column cell end up holding
                                // paratable. They are added to protable after the parameter loop,
                                // so the grid prints below the method row.
                                testmrowtr = new HtmlTableRow();
                                testmceltd = new HtmlTableCell();
                                testmceltd.Attributes.Add("class", "myReportFont");
                                testmceltd.ColSpan = 4;

                                rowtestm = new HtmlTableRow();
                                celltestm = new HtmlTableCell();
                                celltestm.Attributes.Add("class", "myReportFont");
                                celltestm.Align = "left";
                                celltestm.InnerHtml = "Test Method";
                                rowtestm.Controls.Add(celltestm);

                                celltestm = new HtmlTableCell();
                                celltestm.Attributes.Add("class", "myReportFont");
                                celltestm.Align = "left";
                                celltestm.ColSpan = 3;
                                // The method lookup needs both ids. testmethod is reset per test
                                // type, so a skipped lookup prints an empty cell.
                                if (testid != 0 && testtypeid != 0)
                                {
                                    testmethod = getTestMethod(testid, testtypeid);
                                }
                                celltestm.InnerHtml = testmethod;
                                rowtestm.Controls.Add(celltestm);
                                protable.Controls.Add(rowtestm);
                                #endregion Test Method

                                DataSet testpara = new DataSet();
                                dbobj.dbManager.Open();
                                dbobj.dbManager.CreateParameters(12);

                                // Same parameter-list mode as BindSampleInternalReport, but the
                                // unit is read from a UnitNm column.
                                dbobj.dbManager.AddParameters(0, "@flag", 10, ParameterDirection.Input, 0);
                                dbobj.dbManager.AddParameters(1, "@ParaID", itemid, ParameterDirection.Input, 0);
                                dbobj.dbManager.AddParameters(2, "@ParaNm", "temp", ParameterDirection.Input, 0);
                                dbobj.dbManager.AddParameters(3, "@ParaNomenclature", "temp", ParameterDirection.Input, 0);
                                dbobj.dbManager.AddParameters(4, "@ParaDescription", "temp", ParameterDirection.Input, 0);
                                dbobj.dbManager.AddParameters(5, "@TestTypeID", testtypeid, ParameterDirection.Input, 0);
                                dbobj.dbManager.AddParameters(6, "@Unit", "", ParameterDirection.Input, 0);
                                dbobj.dbManager.AddParameters(7, "@ParaDataType", "", ParameterDirection.Input, 0);
                                dbobj.dbManager.AddParameters(8, "@SetAsDefault", "0", ParameterDirection.Input, 0);

                                dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
                                dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
                                dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);

                                testpara = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbTestParaMaster");
                                dbobj.dbManager.Close();
                                dbobj.dbManager.Dispose();

                                for (int j = 0; j < testpara.Tables[0].Rows.Count; j++)
                                {
                                    rowtest = new HtmlTableRow();

                                    celltest = new HtmlTableCell();
                                    celltest.Align = "left";
                                    celltest.Attributes.Add("class", "myReportFont");
                                    celltest.InnerHtml = Convert.ToString(testpara.Tables[0].Rows[j]["ParaNm"]);
                                    rowtest.Controls.Add(celltest);


                                    celltest = new HtmlTableCell();
                                    celltest.Attributes.Add("class", "myReportFont");
                                    celltest.Align = "center";
                                    if (Convert.ToString(testpara.Tables[0].Rows[j]["UnitNm"]) != "")
                                    {
                                        celltest.InnerHtml = Convert.ToString(testpara.Tables[0].Rows[j]["UnitNm"]);
                                    }
                                    else
                                    {
                                        celltest.InnerHtml = "--";
                                    }
                                    rowtest.Controls.Add(celltest);

                                    // Fetches this parameter's results for the item and test type,
                                    // one call per parameter.
                                    dbobj.dbManager.Open();
                                    dbobj.dbManager.CreateParameters(11);

                                    dbobj.dbManager.AddParameters(0, "@flag", 11, ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(1, "@TestID", "0", ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(2, "@ItemID", itemid, ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(3, "@ParaID", Convert.ToInt32(testpara.Tables[0].Rows[j]["ParaID"]), ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(4, "@TestTypeID", testtypeid, ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(5, "@SampleIterationNo", "0", ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(6, "@Result", "", ParameterDirection.Input, 0);
                                    dbobj.dbManager.AddParameters(7, "@Remark", "", ParameterDirection.Input, 0);

                                    dbobj.dbManager.AddParameters(8, "@ResultId", 00, ParameterDirection.Output, 0);
                                    dbobj.dbManager.AddParameters(9, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
                                    dbobj.dbManager.AddParameters(10, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);

                                    DataSet paradetail = dbobj.dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_tbSampleTestDetails");
                                    dbobj.dbManager.Close();
                                    dbobj.dbManager.Dispose();

                                    if (paradetail.Tables.Count > 0)
                                    {
                                        if (paradetail.Tables[0].Rows.Count > 0)
                                        {
                                            for (int m = 0; m < paradetail.Tables[0].Rows.Count; m++)
                                            {
                                                // Only result rows whose ParaID matches the current
                                                // parameter add a cell. The number of result cells
                                                // equals the number of matching rows, not qty.
                                                if (Convert.ToInt32(testpara.Tables[0].Rows[j]["ParaID"]) == Convert.ToInt32(paradetail.Tables[0].Rows[m]["ParaID"]))
                                                {
                                                    celltest1 = new HtmlTableCell();
                                                    celltest1.Attributes.Add("class", "myReportFont");
                                                    celltest1.Align = "right";


                                                    // ParaDataType "1" parses the result as a decimal
                                                    // and throws on non-numeric text. Other or empty
                                                    // types print the text as stored, and empty results
                                                    // print "-NA-".
                                                    if (Convert.ToString(paradetail.Tables[0].Rows[m]["ParaDataType"]) != "")
                                                    {

                                                        // Numeric parameters are shown as decimal values
                                                        if (Convert.ToString(paradetail.Tables[0].Rows[m]["ParaDataType"]) == "1")
                                                        {
                                                            if (Convert.ToString(paradetail.Tables[0].Rows[m]["Result"]) != "")
                                                            {
                                                                celltest1.InnerHtml = Convert.ToDecimal(paradetail.Tables[0].Rows[m]["Result"]).ToString();
                                                            }
                                                            else
                                                            {
                                                                celltest1.InnerHtml = "-NA-";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (Convert.ToString(paradetail.Tables[0].Rows[m]["Result"]) != "")
                                                            {
                                                                celltest1.InnerHtml = Convert.ToString(paradetail.Tables[0].Rows[m]["Result"]);
                                                            }
                                                            else
                                                            {
                                                                celltest1.InnerHtml = "-NA-";
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (Convert.ToString(paradetail.Tables[0].Rows[m]["Result"]) != "")
                                                        {
                                                            celltest1.InnerHtml = Convert.ToString(paradetail.Tables[0].Rows[m]["Result"]);
                                                        }
                                                        else
                                                        {
                                                            celltest1.InnerHtml = "-NA-";
                                                        }
                                                    }
                                                    rowtest.Controls.Add(celltest1);
                                                }
                                                // These Adds repeat for every result row. Each one
                                                // moves the same row, grid, cell and container row
                                                // to the end of their parents, so each appears once.
                                                paratable.Controls.Add(rowtest);
                                                testmceltd.Controls.Add(paratable);
                                                testmrowtr.Controls.Add(testmceltd);
                                                protable.Controls.Add(testmrowtr);
                                            }
                                        }
                                        else
                                        {
                                            // With no result rows at all, qty "-NA-" cells keep
                                            // the parameter row as wide as the sample header.
                                            for (int col = 0; col < qty; col++)
                                            {
                                                celltest1 = new HtmlTableCell();
                                                celltest1.Attributes.Add("class", "myReportFont");
                                                celltest1.Align = "center";
                                                celltest1.InnerHtml = "-NA-";
                                                rowtest.Controls.Add(celltest1);
                                            }
                                        }
                                    }
                                    celltest1 = new HtmlTableCell();
                                    celltest1.Attributes.Add("class", "myReportFont");
                                    celltest1.Align = "center";
                                    // Same range rules as BindReport: "0.000" counts as no bound.
                                    // Min 0.000 with Max 5.000 gives "5.000 Max."; Min 2.000 with
                                    // Max 0.000 gives "2.000 Min."; a non-numeric type gets a
                                    // blank cell.
                                    if (Convert.ToString(testpara.Tables[0].Rows[j]["ParaDataType"]) != "")
                                    {
                                        if (Convert.ToString(testpara.Tables[0].Rows[j]["ParaDataType"]) == "1")
                                        {
                                            // set range
                                            if (Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) != "" && Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) != "0.000" && Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]) != "" && Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]) != "0.000")
                                            {
                                                celltest1.InnerHtml = Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) + "   To   " + Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]);
                                            }
                                            else if (Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) != "" && Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) != "0.000" && Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]) == "0.000")
                                            {
                                                celltest1.InnerHtml = Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) + " Min.";
                                            }
                                            else if (Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) != "" && Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]) == "")
                                            {
                                                celltest1.InnerHtml = Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) + " Min.";
                                            }
                                            else if (Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) == "0.000" && Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]) != "0.000")
                                            {
                                                celltest1.InnerHtml = Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]) + " Max.";
                                            }
                                            else if (Convert.ToString(testpara.Tables[0].Rows[j]["MinValue"]) == "" && Convert.ToString(testpara.Tables[0].Rows[j]["MaxValue"]) == "")
                                            {
                                                celltest1.InnerHtml = "--";
                                            }
                                            else
                                            {
                                                celltest1.InnerHtml = "--";
                                            }
                                        }
                                        else
                                        {
                                            celltest1.InnerHtml = "&nbsp;";
                                        }
                                    }
                                    else
                                    {
                                        celltest1.InnerHtml = "&nbsp;";
                                    }
                                    rowtest.Controls.Add(celltest1);
                                    paratable.Controls.Add(rowtest);
                                    testmceltd.Controls.Add(paratable);
                                    testmrowtr.Controls.Add(testmceltd);
                                }
                                // The container row holding this test type's grid is placed in
                                // protable after all parameter rows are built.
                                protable.Controls.Add(testmrowtr);

                                // The Remark row shows getTestRemark's result for this test type,
                                // followed by a 25px spacer before the next test type.
                                testmrowtr = new HtmlTableRow();
                                testmceltd = new HtmlTableCell();
                                celltd1 = new HtmlTableCell();
                                testmceltd.Attributes.Add("class", "myReportFont");
                                celltd1.Attributes.Add("class", "myReportFont");
                                testmceltd.Align = "left";
                                testmceltd.InnerHtml = "Remark:";
                                testmrowtr.Controls.Add(testmceltd);
                                celltd1.Align = "left";
                                celltd1.InnerHtml = strRemark;

                                celltd1.ColSpan = 3;
                                testmrowtr.Controls.Add(celltd1);
                                protable.Controls.Add(testmrowtr);
                                testmrowtr = new HtmlTableRow();
                                testmceltd = new HtmlTableCell();
                                testmceltd.Attributes.Add("class", "myReportFont");
                                testmceltd.InnerHtml = "<b></b>";
                                testmceltd.Align = "center";
                                testmceltd.ColSpan = 4;
                                testmceltd.Height = "25px";
                                testmrowtr.Controls.Add(testmceltd);
                                protable.Controls.Add(testmrowtr);
                            }
                        }
                    }

                    #endregion Test Remark

                    #region Footer note
                    // The footer rows go into testmtable. The first two are an empty full-width
                    // row and a row holding an empty bordered table with only a bottom rule, used
                    // as a separator.
                    innertable = new HtmlTable();
                    innertable.Width = "100%";

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.ColSpan = 4;
                    rowtr = new HtmlTableRow();
                    celltd = new HtmlTableCell();
                    rowtr.Controls.Add(celltd);
                    innertable.Controls.Add(rowtr);
                    htmlTDPanel.Controls.Add(innertable);
                    htmlTR.Controls.Add(htmlTDPanel);
                    testmtable.Controls.Add(htmlTR);

                    HtmlTable innrwsptable = new HtmlTable();
                    innrwsptable.Width = "100%";
                    innrwsptable.CellPadding = 0;
                    innrwsptable.CellSpacing = 0;
                    innrwsptable.Border = 1;
                    innrwsptable.BgColor = "red";
                    innrwsptable.Style.Add("border-right-style", "none");            //Right Border
                    innrwsptable.Style.Add("border-left-style", "none");             //left border
                    innrwsptable.Style.Add("border-top-style", "none");              //top border
                    innrwsptable.Style.Add("border-bottom-color", "black");
                    // protable is replaced by a new table that is never added to divCustom. The
                    // cert table already placed in divCustom keeps all its rows.
                    protable = new HtmlTable();
                    testmrowtr = new HtmlTableRow();
                    testmceltd = new HtmlTableCell();
                    testmceltd.Controls.Add(innrwsptable);
                    testmrowtr.Controls.Add(testmceltd);
                    testmtable.Controls.Add(testmrowtr);

                    // testinrtable holds the conformance remark row inside a five-column cell of
                    // testmtable.
                    HtmlTable testinrtable = new HtmlTable();
                    testinrtable.Width = "100%";
                    testinrtable.CellPadding = 0;
                    testinrtable.CellSpacing = 0;
                    testinrtable.Style.Add("border-right-style", "none");            //Right Border
                    testinrtable.Style.Add("border-left-style", "none");             //left border
                    testinrtable.Style.Add("border-top-style", "none");              //top border
                    testinrtable.Style.Add("border-bottom-color", "black");
                    rowtestm = new HtmlTableRow();
                    celltestm = new HtmlTableCell();
                    celltestm.ColSpan = 5;
                    celltestm.Width = "100%";
                    celltestm.Controls.Add(testinrtable);
                    rowtestm.Controls.Add(celltestm);
                    testmtable.Controls.Add(rowtestm);


                    rowtestm = new HtmlTableRow();

                    htmlTDPanel = new HtmlTableCell();
                    celltd1 = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    celltd1.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Align = "left";
                    htmlTDPanel.Width = "10%";
                    htmlTDPanel.InnerHtml = "<b>Remark :</b>";
                    rowtestm.Controls.Add(htmlTDPanel);
                    // The row first goes into the unattached protable, then the Remark cell is
                    // added again, and the row is finally added to testinrtable. Each Add moves
                    // the control, so the row ends up in testinrtable with the label once,
                    // followed by the sentence cell.
                    protable.Controls.Add(rowtestm);
                    rowtestm.Controls.Add(htmlTDPanel);

                    celltd1.Align = "left";
                    celltd1.Width = "90%";
                    // The sentence always names the specification and grade read for the challan.
                    // For example, "--" and "--" give "The material conforms to --  Gr.  -- with
                    // respect to test carried out."
                    celltd1.InnerHtml = "The material conforms to " + strSpecname + "  Gr.  " + strGradecode + " with respect to test carried out. ";
                    celltd1.ColSpan = 3;
                    rowtestm.Controls.Add(celltd1);
                    testinrtable.Controls.Add(rowtestm);


                    rowtestm = new HtmlTableRow();

                    htmlTDPanel = new HtmlTableCell();
                    celltd1 = new HtmlTableCell();
                    htmlTDPanel.Attributes.Add("class", "myReportFont");
                    celltd1.Attributes.Add("class", "myReportFont");
                    htmlTDPanel.Align = "left";
                    // Signature row with a fixed left label and "Checked By :" aligned right. It
                    // is the last row of testmtable.
                    htmlTDPanel.InnerHtml = "For CONTOSO TEST LABS:";
                    htmlTDPanel.Style.Add("font-weight", "bold");
                    rowtestm.Controls.Add(htmlTDPanel);

                    celltd1.Align = "right";
                    celltd1.InnerHtml = "Checked By :";
                    celltd1.ColSpan = 3;
                    rowtestm.Controls.Add(celltd1);
                    testmtable.Controls.Add(rowtestm);

                    divCustom.Controls.Add(testmtable);

                    // A one-cell table with page-break-before: always, so each item's certificate
                    // starts on a new printed page.
                    protable = new HtmlTable();

                    htmlTR = new HtmlTableRow();
                    htmlTDPanel = new HtmlTableCell();
                    htmlTDPanel.Style.Add("page-break-before", "always");

                    htmlTDPanel.InnerHtml = "</br></br>";
                    htmlTR.Controls.Add(htmlTDPanel);
                    protable.Controls.Add(htmlTR);

                    divCustom.Controls.Add(protable);
                    #endregion Footer Note
                }
            }
        }


    }

    //hide R/V if the test parameters don't include a numeric one

    public int getAtleastOneNumericParaDataType(int testtypeid)
    {
        // Returns the scalar from sp_tbTestParaMaster in this @flag mode for the test type.
        // Callers treat any non-zero value as "show the R/V column", and a null scalar converts to
        // 0.
        int paracount = 0;
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(12);

        // The item is not passed here; @ParaID is "0". The answer depends only on the test type.
        dbobj.dbManager.AddParameters(0, "@flag", 11, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(1, "@ParaID", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(2, "@ParaNm", "temp", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(3, "@ParaNomenclature", "temp", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(4, "@ParaDescription", "temp", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(5, "@TestTypeID", testtypeid, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(6, "@Unit", "", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(7, "@ParaDataType", "", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(8, "@SetAsDefault", "0", ParameterDirection.Input, 0);

        dbobj.dbManager.AddParameters(9, "@ResultId", "inoutparam", ParameterDirection.Output, 150);
        dbobj.dbManager.AddParameters(10, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
        dbobj.dbManager.AddParameters(11, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);

        paracount = Convert.ToInt32(dbobj.dbManager.ExecuteScalar(CommandType.StoredProcedure, "sp_tbTestParaMaster"));
        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();

        return paracount;
    }

    /// <summary>
    /// Rebuilds the internal report when this button's checked state changes on a postback.
    /// Page_Load has already refreshed the filters and visibility for this request.
    /// </summary>
    protected void rdbtninternalReport_CheckedChanged(object sender, EventArgs e)
    {
        InternalReport();
    }
    /// <summary>
    /// Builds the custom report on the postback that changes this button's state. Since Page_Load
    /// skips report building on postbacks, this is the only report in divCustom for that request.
    /// </summary>
    protected void rdbtnCustomReport_CheckedChanged(object sender, EventArgs e)
    {
        CustomReport();
    }

    /// <summary>
    /// Returns the date text stored for the item under the given status, as a scalar from
    /// sp_tbChallanItem.
    /// </summary>
    public string getReportDate(int ItemID, string strstatus)
    {
        string strnm = "";
        dbobj.dbManager.Open();
        dbobj.dbManager.CreateParameters(15);
        // @ItemID and @Status carry the criteria. The other inputs are filler values for the
        // procedure's signature.
        dbobj.dbManager.AddParameters(0, "@flag", 24, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(1, "@ItemID", ItemID, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(2, "@ChallanID", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(3, "@ItemNm", "", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(4, "@ItemDescription", "", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(5, "@Qty", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(6, "@Returnable", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(7, "@Specification", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(8, "@Grade", "", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(9, "@Status", strstatus, ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(10, "@SpecimenID", "0", ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(11, "@RegistrationDate", System.DateTime.Now, ParameterDirection.Input, 0);

        dbobj.dbManager.AddParameters(12, "@ResultId", 00, ParameterDirection.Output, 0);
        dbobj.dbManager.AddParameters(13, "@OutParaID", "inoutparam", ParameterDirection.Output, 150);
        dbobj.dbManager.AddParameters(14, "@OutParaTable", "inoutparam", ParameterDirection.Output, 150);

        // Convert.ToString of a null or DBNull scalar yields an empty string. Both callers treat
        // an empty string as "no stored date" and print today's date.
        strnm = Convert.ToString(dbobj.dbManager.ExecuteScalar(CommandType.StoredProcedure, "sp_tbChallanItem"));
        return strnm;
    }

}
