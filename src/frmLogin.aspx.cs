/*
 * Signs a user in: the click runs a parameterized lookup of the trimmed user name and the password
 * through one DBManager, copies the first matching row's UserID and UserRole into the session, and
 * redirects to the report with every filter at its default. When no row comes back, it shows the
 * message instead.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

public class frmLogin : System.Web.UI.Page
{
    protected TextBox txtUserNm;
    protected TextBox txtPassword;
    protected Button btnLogin;
    protected Label lblMsg;

    private AccessDB dbobj = new AccessDB();

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        dbobj.dbManager.Open();
        // AddParameters fills these two slots by index, so the array has to exist first.
        dbobj.dbManager.CreateParameters(2);
        dbobj.dbManager.AddParameters(0, "@UserNm", txtUserNm.Text.Trim(), ParameterDirection.Input, 0);
        dbobj.dbManager.AddParameters(1, "@Password", txtPassword.Text, ParameterDirection.Input, 0);
        dbobj.dbManager.ExecuteReader(CommandType.Text, "select UserID, UserRole from tbUserMaster where UserNm=@UserNm and Password=@Password");
        bool found = dbobj.dbManager.DataReader.Read();
        if (found)
        {
            Session["UserId"] = Convert.ToString(dbobj.dbManager.DataReader["UserID"]);
            Session["UserRole"] = Convert.ToString(dbobj.dbManager.DataReader["UserRole"]);
        }
        // The reader and connection are released on both outcomes, before Response.Redirect ends
        // the response.
        dbobj.dbManager.Close();
        dbobj.dbManager.Dispose();

        if (found)
        {
            Response.Redirect("~/ChemicalReport.aspx?CustID=null&CustNm=null&SampleNo=null&Status=All&FromDate=null&ToDate=null");
        }
        else
        {
            lblMsg.Text = "Wrong user name or password.";
        }
    }
}
