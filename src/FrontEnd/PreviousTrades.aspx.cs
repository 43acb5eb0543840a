/*
 * Serves previous trades as plain delimited text. On a non-postback request it reads its settings
 * from the query string into the page's fields, taking the query as raw, Base64-encoded or
 * TripleDES-encrypted text, and keeps defaults for missing keys. Those fields supply both the
 * connection settings and the filters passed to stp_FetchPreviousTrades, after which
 * stp_LoadAllPreviousTrades returns the rows. Each row is copied into dtNew, with source columns
 * renamed by position from colSeqdb to colSeq, and ProcessDataTable joins the cells with colsep
 * and rowsep before writing them to the response; any failure is logged and answered with status
 * 500.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using System.Web.UI;

using FT.GenericBL;
using FT.TradingBL;

using System.Data.SqlClient;

using Microsoft.Practices.EnterpriseLibrary.Data;


public partial class FrontEnd_PreviousTrades : System.Web.UI.Page
{
    /// <summary>
    /// Connection settings filled from nvQS; an absent key leaves its empty default in the
    /// connection string.
    /// </summary>
    private string DBIP = "";
    private string DBName = "";
    private string DBUID = "";
    private string DBPWD = "";

    /// <summary>
    /// Integer filters for stp_FetchPreviousTrades; each keeps "1" when its key is absent and must
    /// parse with Convert.ToInt32, so an empty or non-numeric value throws FormatException and ends
    /// the request with status 500.
    /// </summary>
    private string nNSEEQ = "1";
    private string nBSEEQ = "1";
    private string nMCXSXEQ = "1";
    private string nNSESLBM = "1";
    private string nNSEFUT = "1";
    private string nNSEOPT = "1";
    private string nBSEFUT = "1";
    private string nBSEOPT = "1";
    private string nMCXSXFUT = "1";
    private string nMCXSXOPT = "1";

    private string nMCX = "1";

    private string nBSECOMMFUT = "1";
    private string nNDX = "1";
    private string nMCXSX = "1";
    private string nBSX = "1";
    private string nNSX = "1";
    private string nBSESLBM = "1";
    private string nToken = "1";
    /// <summary>
    /// Text filters passed to the procedure unchanged; empty when absent.
    /// </summary>
    private string sSeries1 = String.Empty;
    private string nProCli = "1";
    private string sUser = String.Empty;
    private string sClient1 = String.Empty;
    private string sSubBroker = String.Empty;
    /// <summary>
    /// Parsed with Convert.ToInt64, unlike the other numeric filters, which go through
    /// Convert.ToInt32.
    /// </summary>
    private string nOrderNumber = "1";
    /// <summary>
    /// Passed to the procedure as text, although it defaults to "1".
    /// </summary>
    private string sGroup = "1";
    private string nOrderType1 = "1";
    private string nBuySell = "1";
    /// <summary>
    /// Both dates are passed as Int32 values, so they must be whole numbers rather than formatted
    /// dates.
    /// </summary>
    private string dateFrom = "1";
    private string dateTo = "1";

    private string nMCXSXCUROPT = "1";
    private string nNSECDSFUTCUR = "1";
    private string nNSECDSOPTCUR = "1";
    private string nNSECDSFUTIRT = "1";
    private string nNSECDSFUTIRD = "1";
    private string nNSECDSOPTIRT = "1";
    private string nNSECDSOPTIRD = "1";
    private string nDGCXFUT = "1";
    private string nDGCXOPT = "1";
    private string nBFXFUT = "1";
    private string nBFXOPT = "1";
    private string nNSECOMMFUT = "1";
    private string nNSECOMMOPT = "1";
    private string nSMXFUT = "1";
    private string nSMXOPT = "1";
    private string nGBOTFUT = "1";
    private string nGBOTOPT = "1";
    private string nCMEFUTT = "1";
    private string nCMEOPT = "1";
    private string nACEFUT = "1";
    private string nMCXSXFIM = "1";
    private string nBSECDSFUT = "1";
    private string nBSECDSOPT = "1";
    private string nBSEOTS = "1";
    private string nMCXOPT = "1";
    private string sDBDSNBit = "1";

    private string nNDXOPT = "1";
    private string nBSECOMMOPT = "1";

    /// <summary>
    /// Output separators; a query value replaces them untrimmed, so whitespace such as a line break
    /// can act as a separator.
    /// </summary>
    private string colsep = "|";
    private string rowsep = "\r\n";
    /// <summary>
    /// Response text: the delimited rows, or "No record found" when the load returns no table.
    /// </summary>
    private string strRes = String.Empty;
    /// <summary>
    /// Output table whose columns are the trimmed names in colSeq, all of type string.
    /// </summary>
    private DataTable dtNew = new DataTable();

    /// <summary>
    /// Source column names in the stp_LoadAllPreviousTrades result, matched to colSeq by position;
    /// nBookType, nPreMarket and nAuctionNumber each appear twice, so both positions read the same
    /// cell.
    /// </summary>
    string colSeqdb = "nMessageCode |nTimeStamp|sAlphaChar|nErrorCode|sTimeStamp1|nMessageLength|sSymbol1|sSeries|nQuantityTraded|nQuantityRemaining|nTradedPrice|nTradeNumber|nTradedTime|nBuyOrSell|nTradedOrderNumber|sBrokerID|cEnteredBy|nUserID|sAccountCode|nOriginalQuantity|nDisclosedQuantity|nDisclosedQuantityRemaining|nOrderPrice|nMF|nAON|nIOC|nGTC|nDay|nSL|nMarket|nATO| nFrozen| nModified|nTraded|nMatchedInd|nGoodTillDays|nQuantityTradedToday|sActivityType|nCPTradedOrderNo|sCPBrokerID|nOrderType|nNewQuantity|nTokenNumber|cOpenClose|cOldOpenOrClose|cCoverUncover|cOldCoverOrUncover|cGiveUpFlag|sOldAccountCode|sParticipant|sOldParticipant|sInstrumentName|nExpiryDate|nStrikePrice|sOptionType|nCALevel|nBookType|nMarketSegmentId|nExchangeCode|nProOrClient|sClient|sSubBrokerId|sDealerCode|cOrderStatus|sRemarks|nBookType|nEntryTime|nOrderTime|cParticipantType|nAuctionNumber|NSEttlementDays|sSecurityDesc|nProductType|sAmoID|sGroupAdminCode|nSpreadToken|sSpreadSymbol|nLegIndicator|nPreMarket|nPreMarket| nOMSId|nAuctionNumber|nAlgoFlag|sCTCLId|sPINCODE|nStrategyId|sExchTradeNumber|nTradedValue";
    /// <summary>
    /// Output names, one per entry of colSeqdb and in the same order; the second nBookType,
    /// nPreMarket and nAuctionNumber drop their leading n here because DataTable column names must
    /// be unique, and a duplicate makes Columns.Add throw DuplicateNameException. When editing,
    /// keep both lists the same length.
    /// </summary>
    string colSeq = "nMessageCode |nTimeStamp|sAlphaChar|nErrorCode|sTimeStamp1|nMessageLength|sSymbol1|sSeries|nQuantityTraded|nQuantityRemaining|nTradedPrice|nTradeNumber|nTradedTime|nBuyOrSell|nTradedOrderNumber|sBrokerID|cEnteredBy|nUserID|sAccountCode|nOriginalQuantity|nDisclosedQuantity|nDisclosedQuantityRemaining|nOrderPrice|nMF|nAON|nIOC|nGTC|nDay|nSL|nMarket|nATO| nFrozen| nModified|nTraded|nMatchedInd|nGoodTillDays|nQuantityTradedToday|sActivityType|nCPTradedOrderNo|sCPBrokerID|nOrderType|nNewQuantity|nTokenNumber|cOpenClose|cOldOpenOrClose|cCoverUncover|cOldCoverOrUncover|cGiveUpFlag|sOldAccountCode|sParticipant|sOldParticipant|sInstrumentName|nExpiryDate|nStrikePrice|sOptionType|nCALevel|nBookType|nMarketSegmentId|nExchangeCode|nProOrClient|sClient|sSubBrokerId|sDealerCode|cOrderStatus|sRemarks|BookType|nEntryTime|nOrderTime|cParticipantType|nAuctionNumber|NSEttlementDays|sSecurityDesc|nProductType|sAmoID|sGroupAdminCode|nSpreadToken|sSpreadSymbol|nLegIndicator|nPreMarket|PreMarket| nOMSId|AuctionNumber|nAlgoFlag|sCTCLId|sPINCODE|nStrategyId|sExchTradeNumber|nTradedValue";

    DataSet dsRes = new DataSet();

    /// <summary>
    /// Settings source for this request; FetchPreviousTrades replaces it with either the raw query
    /// string or the decoded one.
    /// </summary>
    System.Collections.Specialized.NameValueCollection nvQS = new System.Collections.Specialized.NameValueCollection();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on a non-postback request, so a postback of this page neither queries nor
        // writes again.
        if (!Page.IsPostBack)
        {
            FetchPreviousTrades();


        }
    }

    public bool FetchPreviousTrades()
    {
        // When a param key is present, the whole body is skipped: nothing is queried or written,
        // and true is returned.
        if (Request.QueryString["param"] == null)
        {
            try
            {
                string EncryptedType = Request.QueryString["type"];

                // The match is case-sensitive; a missing type or any value other than "1" or "2"
                // falls through to the raw query string below.
                if (EncryptedType == "1" || EncryptedType == "2")
                {
                    // A type of 1 or 2 without enct also uses the raw query string.
                    if (Request.QueryString["enct"] != null)
                    {
                        string EncString = Request.QueryString["enct"];
                        if (EncryptedType == "1")
                        {
                            string strBase64Param = string.Empty;

                            // Invalid Base64 throws FormatException, which the catch below turns
                            // into status 500.
                            byte[] decbuff = Convert.FromBase64String(EncString);

                            if (decbuff != null)
                            {

                                // ASCII decoding turns every byte above 127 into '?', so the
                                // decoded query must be plain ASCII; ParseQueryString then undoes
                                // any percent-encoding in it.
                                strBase64Param = System.Text.ASCIIEncoding.ASCII.GetString(decbuff);
                            }

                            // The step label (3, 2 or 1) records which branch supplied the
                            // settings, and DBPWD is masked before logging.
                            ErrorLog.WriteLog("PreviousTrades.aspx", "3.PreviousTradesParameter", MaskPassword(HttpUtility.ParseQueryString(strBase64Param)));

                            nvQS = HttpUtility.ParseQueryString(strBase64Param);

                        }
                        else if (EncryptedType == "2")
                        {


                            // Text that is not valid Base64, or whose padding fails to check out
                            // after decryption, throws and ends the request with status 500.
                            nvQS = HttpUtility.ParseQueryString(CommonMethods.DecryptTDES(EncString, ConfigManager.WAVE_API_KEY));
                            ErrorLog.WriteLog("PreviousTrades.aspx", "2.PreviousTradesParameter", MaskPassword(nvQS));

                        }

                    }
                    else
                    {
                        nvQS = Request.QueryString;
                        ErrorLog.WriteLog("PreviousTrades.aspx", "1.Backworrd Compatible", MaskPassword(nvQS));
                    }
                }
                else
                {
                    nvQS = Request.QueryString;
                    ErrorLog.WriteLog("PreviousTrades.aspx", "1.Backworrd Compatible", MaskPassword(nvQS));

                }

                // Key lookups ignore case, both on Request.QueryString and on collections from
                // ParseQueryString; every value except the two separators is trimmed.
                if (nvQS["DBIP"] != null) { DBIP = nvQS["DBIP"].Trim(); }
                if (nvQS["DBName"] != null) { DBName = nvQS["DBName"].Trim(); }
                if (nvQS["DBUID"] != null) { DBUID = nvQS["DBUID"].Trim(); }
                if (nvQS["DBPWD"] != null) { DBPWD = nvQS["DBPWD"].Trim(); }
                if (nvQS["DBIP"] != null) { DBIP = nvQS["DBIP"].Trim(); }

                if (nvQS["nNSEEQ"] != null) { nNSEEQ = nvQS["nNSEEQ"].Trim(); }

                if (nvQS["nBSEEQ"] != null) { nBSEEQ = nvQS["nBSEEQ"].Trim(); }
                if (nvQS["nMCXSXEQ"] != null) { nMCXSXEQ = nvQS["nMCXSXEQ"].Trim(); }
                if (nvQS["nNSESLBM"] != null) { nNSESLBM = nvQS["nNSESLBM"].Trim(); }
                if (nvQS["nNSEFUT"] != null) { nNSEFUT = nvQS["nNSEFUT"].Trim(); }
                if (nvQS["nNSEOPT"] != null) { nNSEOPT = nvQS["nNSEOPT"].Trim(); }
                if (nvQS["nBSEFUT"] != null) { nBSEFUT = nvQS["nBSEFUT"].Trim(); }
                if (nvQS["nBSEOPT"] != null) { nBSEOPT = nvQS["nBSEOPT"].Trim(); }
                if (nvQS["nMCXSXFUT"] != null) { nMCXSXFUT = nvQS["nMCXSXFUT"].Trim(); }
                if (nvQS["nMCXSXOPT"] != null) { nMCXSXOPT = nvQS["nMCXSXOPT"].Trim(); }
                if (nvQS["nMCX"] != null) { nMCX = nvQS["nMCX"].Trim(); }
                if (nvQS["nBSECOMMFUT"] != null) { nBSECOMMFUT = nvQS["nBSECOMMFUT"].Trim(); }
                if (nvQS["nNDX"] != null) { nNDX = nvQS["nNDX"].Trim(); }
                if (nvQS["nMCXSX"] != null) { nMCXSX = nvQS["nMCXSX"].Trim(); }
                if (nvQS["nBSX"] != null) { nBSX = nvQS["nBSX"].Trim(); }
                if (nvQS["nNSX"] != null) { nNSX = nvQS["nNSX"].Trim(); }
                if (nvQS["nBSESLBM"] != null) { nBSESLBM = nvQS["nBSESLBM"].Trim(); }
                if (nvQS["nToken"] != null) { nToken = nvQS["nToken"].Trim(); }
                if (nvQS["sSeries1"] != null) { sSeries1 = nvQS["sSeries1"].Trim(); }
                if (nvQS["nProCli"] != null) { nProCli = nvQS["nProCli"].Trim(); }
                if (nvQS["sUser"] != null) { sUser = nvQS["sUser"].Trim(); }
                if (nvQS["sClient1"] != null) { sClient1 = nvQS["sClient1"].Trim(); }
                if (nvQS["sSubBroker"] != null) { sSubBroker = nvQS["sSubBroker"].Trim(); }
                if (nvQS["nOrderNumber"] != null) { nOrderNumber = nvQS["nOrderNumber"].Trim(); }
                if (nvQS["sGroup"] != null) { sGroup = nvQS["sGroup"].Trim(); }

                if (nvQS["nOrderType1"] != null) { nOrderType1 = nvQS["nOrderType1"].Trim(); }

                if (nvQS["nBuySell"] != null) { nBuySell = nvQS["nBuySell"].Trim(); }

                if (nvQS["dateFrom"] != null) { dateFrom = nvQS["dateFrom"].Trim(); }
                if (nvQS["dateTo"] != null) { dateTo = nvQS["dateTo"].Trim(); }

                if (nvQS["nMCXSXCUROPT"] != null) { nMCXSXCUROPT = nvQS["nMCXSXCUROPT"].Trim(); }
                if (nvQS["nNSECDSFUTCUR"] != null) { nNSECDSFUTCUR = nvQS["nNSECDSFUTCUR"].Trim(); }
                if (nvQS["nNSECDSOPTCUR"] != null) { nNSECDSOPTCUR = nvQS["nNSECDSOPTCUR"].Trim(); }

                if (nvQS["nNSECDSFUTIRT"] != null) { nNSECDSFUTIRT = nvQS["nNSECDSFUTIRT"].Trim(); }
                if (nvQS["nNSECDSFUTIRD"] != null) { nNSECDSFUTIRD = nvQS["nNSECDSFUTIRD"].Trim(); }
                if (nvQS["nNSECDSOPTIRT"] != null) { nNSECDSOPTIRT = nvQS["nNSECDSOPTIRT"].Trim(); }
                if (nvQS["nNSECDSOPTIRD"] != null) { nNSECDSOPTIRD = nvQS["nNSECDSOPTIRD"].Trim(); }
                if (nvQS["nDGCXFUT"] != null) { nDGCXFUT = nvQS["nDGCXFUT"].Trim(); }
                if (nvQS["nDGCXOPT"] != null) { nDGCXOPT = nvQS["nDGCXOPT"].Trim(); }
                if (nvQS["nBFXFUT"] != null) { nBFXFUT = nvQS["nBFXFUT"].Trim(); }
                if (nvQS["nBFXOPT"] != null) { nBFXOPT = nvQS["nBFXOPT"].Trim(); }

                if (nvQS["nNSECOMMFUT"] != null) { nNSECOMMFUT = nvQS["nNSECOMMFUT"].Trim(); }
                if (nvQS["nNSECOMMOPT"] != null) { nNSECOMMOPT = nvQS["nNSECOMMOPT"].Trim(); }

                if (nvQS["nSMXFUT"] != null) { nSMXFUT = nvQS["nSMXFUT"].Trim(); }
                if (nvQS["nSMXOPT"] != null) { nSMXOPT = nvQS["nSMXOPT"].Trim(); }
                if (nvQS["nGBOTFUT"] != null) { nGBOTFUT = nvQS["nGBOTFUT"].Trim(); }
                if (nvQS["nGBOTOPT"] != null) { nGBOTOPT = nvQS["nGBOTOPT"].Trim(); }
                if (nvQS["nCMEFUTT"] != null) { nCMEFUTT = nvQS["nCMEFUTT"].Trim(); }
                if (nvQS["nCMEOPT"] != null) { nCMEOPT = nvQS["nCMEOPT"].Trim(); }
                if (nvQS["nACEFUT"] != null) { nACEFUT = nvQS["nACEFUT"].Trim(); }
                if (nvQS["nMCXSXFIM"] != null) { nMCXSXFIM = nvQS["nMCXSXFIM"].Trim(); }

                if (nvQS["nBSECDSFUT"] != null) { nBSECDSFUT = nvQS["nBSECDSFUT"].Trim(); }
                if (nvQS["nBSECDSOPT"] != null) { nBSECDSOPT = nvQS["nBSECDSOPT"].Trim(); }

                if (nvQS["nBSEOTS"] != null) { nBSEOTS = nvQS["nBSEOTS"].Trim(); }

                if (nvQS["nMCXOPT"] != null) { nMCXOPT = nvQS["nMCXOPT"].Trim(); }
                if (nvQS["sDBDSNBit"] != null) { sDBDSNBit = nvQS["sDBDSNBit"].Trim(); }


                if (nvQS["nNDXOPT"] != null) { nNDXOPT = nvQS["nNDXOPT"].Trim(); }
                if (nvQS["nBSECOMMOPT"] != null) { nBSECOMMOPT = nvQS["nBSECOMMOPT"].Trim(); }


                if (nvQS["colsep"] != null) { colsep = nvQS["colsep"]; }
                if (nvQS["rowsep"] != null) { rowsep = nvQS["rowsep"]; }

                // Each list is trimmed as a whole and then per entry, because some names carry
                // stray spaces, as in "nMessageCode " and " nFrozen".
                string[] arrColum = colSeq.Trim().Split('|');
                string[] arrColumsDB = colSeqdb.Trim().Split('|');

                if (arrColum.Length > 0)
                {

                    for (int j = 0; j < arrColum.Length; j++)
                    {
                        dtNew.Columns.Add(arrColum[j].Trim());
                    }
                }

                // The builder quotes each value, so characters such as ';' inside the password
                // stay part of it.
                string strConn = new SqlConnectionStringBuilder { DataSource = DBIP, InitialCatalog = DBName, UserID = DBUID, Password = DBPWD }.ConnectionString;
                Database dBase = DatabaseFactory.CreateDatabase(strConn, true);

                // Arguments bind to the procedure's parameters by position, so their order must
                // follow the procedure rather than the field order; here nBSEOTS comes right after
                // nDGCXOPT. The returned DataSet is discarded, so this call is made only for its
                // effect in the database and must run before stp_LoadAllPreviousTrades.
                dBase.ExecuteDataSet("stp_FetchPreviousTrades",
                Convert.ToInt32(nNSEEQ), Convert.ToInt32(nBSEEQ), Convert.ToInt32(nMCXSXEQ), Convert.ToInt32(nNSESLBM),
                Convert.ToInt32(nNSEFUT), Convert.ToInt32(nNSEOPT), Convert.ToInt32(nBSEFUT), Convert.ToInt32(nBSEOPT), Convert.ToInt32(nMCXSXFUT), Convert.ToInt32(nMCXSXOPT), Convert.ToInt32(nMCX), Convert.ToInt32(nBSECOMMFUT),
                Convert.ToInt32(nNDX), Convert.ToInt32(nMCXSX), Convert.ToInt32(nBSX), Convert.ToInt32(nNSX), Convert.ToInt32(nBSESLBM), Convert.ToInt32(nToken),
                sSeries1, Convert.ToInt32(nProCli), sUser, sClient1, sSubBroker, Convert.ToInt64(nOrderNumber), sGroup, Convert.ToInt32(nOrderType1),
                Convert.ToInt32(nBuySell), Convert.ToInt32(dateFrom), Convert.ToInt32(dateTo),

                Convert.ToInt32(nMCXSXCUROPT), Convert.ToInt32(nNSECDSFUTCUR), Convert.ToInt32(nNSECDSOPTCUR), Convert.ToInt32(nNSECDSFUTIRT),
                Convert.ToInt32(nNSECDSFUTIRD), Convert.ToInt32(nNSECDSOPTIRT), Convert.ToInt32(nNSECDSOPTIRD), Convert.ToInt32(nDGCXFUT), 
                Convert.ToInt32(nDGCXOPT), Convert.ToInt32(nBSEOTS), Convert.ToInt32(nNSECOMMFUT), Convert.ToInt32(nNSECOMMOPT), Convert.ToInt32(nSMXFUT), Convert.ToInt32(nSMXOPT), Convert.ToInt32(nGBOTFUT), 
                Convert.ToInt32(nGBOTOPT), Convert.ToInt32(nCMEFUTT), Convert.ToInt32(nCMEOPT), Convert.ToInt32(nACEFUT), Convert.ToInt32(nMCXSXFIM),
                Convert.ToInt32(nBSECDSFUT), Convert.ToInt32(nBSECDSOPT), Convert.ToInt32(nMCXOPT), Convert.ToInt32(nNDXOPT), Convert.ToInt32(nBSECOMMOPT)
                );

                dsRes = dBase.ExecuteDataSet("stp_LoadAllPreviousTrades");

                // A result with a table but no rows still takes this branch and writes an empty
                // body; only a missing table gives "No record found".
                if (dsRes != null && dsRes.Tables.Count > 0)
                {
                    for (int j = 0; j < dsRes.Tables[0].Rows.Count; j++)
                    {
                        // The row is added before it is filled, and dtNew starts empty, so Rows[j]
                        // is drNew.
                        DataRow drNew = dtNew.NewRow();
                        dtNew.Rows.Add(drNew);

                        for (int k = 0; k < arrColum.Length; k++)
                        {
                            // Copies the cell named at position k in colSeqdb into the column at
                            // the same position in colSeq; a name missing from the result throws
                            // ArgumentException, and non-string values are stored as text.
                            dtNew.Rows[j][arrColum[k].Trim()] = dsRes.Tables[0].Rows[j][arrColumsDB[k].Trim()];
                        }

                    }

                    strRes = ProcessDataTable(dtNew, colsep, rowsep);

                    Page.Response.Write(strRes);
                    return true;
                }
                else
                {
                    strRes = "No record found";
                    Page.Response.Write(strRes);
                }
            }
            catch (Exception err)
            {
                // The full exception, stack trace included, goes to the FE log, and the client
                // gets only the 500 status from this method.
                FT.LogWriter.WriteLog("PreviousTrades.aspx", "Page_Load", err.ToString(), "FE");
                Response.StatusCode = 500;
            }
        }
        // Every path returns true, including errors and the skipped param case, so the result
        // cannot signal failure.
        return true;
    }

    /// <summary>
    /// Returns the collection as URL-encoded query text, with any DBPWD value replaced by ****, for
    /// logging.
    /// </summary>
    private static string MaskPassword(System.Collections.Specialized.NameValueCollection values)
    {
        // ParseQueryString(empty) gives a writable collection with case-insensitive keys whose
        // ToString produces query-string form; copying into it leaves the source untouched, which
        // matters because Request.QueryString is read-only.
        System.Collections.Specialized.NameValueCollection masked = HttpUtility.ParseQueryString(string.Empty);
        masked.Add(values);
        // Setting by key replaces all DBPWD values, so repeated DBPWD keys are logged as a single
        // ****.
        if (masked["DBPWD"] != null) { masked["DBPWD"] = "****"; }
        return masked.ToString();
    }

    /// <summary>
    /// Joins rows with rowsep and puts colsep after every cell, the last one included, unless the
    /// table has exactly one column; with colsep "|" and rowsep "\r\n", rows (a,b) and (c,d) become
    /// "a|b|\r\nc|d|".
    /// </summary>
    public static string ProcessDataTable(DataTable dt, string colsep, string rowsep)
    {
        string val = string.Empty;
        try
        {

            int maxCols = dt.Columns.Count;
            StringBuilder retStr = new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Whether a separator is added depends on text already written, not on the row
                // index, so leading rows that render as empty text get none.
                if (retStr.Length != 0) retStr.Append(rowsep);
                for (int j = 0; j < maxCols; j++)
                {
                    // Cell text comes from ToString, so DBNull cells render as empty text.
                    if (maxCols == 1)
                        retStr.Append(dt.Rows[i][j].ToString());
                    else
                        retStr.Append(dt.Rows[i][j].ToString()).Append(colsep);
                }
            }

            val = retStr.ToString();
        }
        catch (Exception)
        {
        }

        // Any exception leaves val empty, because it is assigned only after the loop completes.
        return val;
    }



}
