-- MariaDB stands in for SQL Server. The trades table's columns are the distinct names of the page's colSeqdb.
CREATE TABLE IF NOT EXISTS PreviousTrades (
    nMessageCode BIGINT, nTimeStamp BIGINT, sAlphaChar VARCHAR(100), nErrorCode BIGINT, sTimeStamp1 VARCHAR(100),
    nMessageLength BIGINT, sSymbol1 VARCHAR(100), sSeries VARCHAR(100), nQuantityTraded BIGINT, nQuantityRemaining BIGINT,
    nTradedPrice BIGINT, nTradeNumber BIGINT, nTradedTime BIGINT, nBuyOrSell BIGINT, nTradedOrderNumber BIGINT,
    sBrokerID VARCHAR(100), cEnteredBy VARCHAR(100), nUserID BIGINT, sAccountCode VARCHAR(100), nOriginalQuantity BIGINT,
    nDisclosedQuantity BIGINT, nDisclosedQuantityRemaining BIGINT, nOrderPrice BIGINT, nMF BIGINT, nAON BIGINT,
    nIOC BIGINT, nGTC BIGINT, nDay BIGINT, nSL BIGINT, nMarket BIGINT, nATO BIGINT, nFrozen BIGINT, nModified BIGINT,
    nTraded BIGINT, nMatchedInd BIGINT, nGoodTillDays BIGINT, nQuantityTradedToday BIGINT, sActivityType VARCHAR(100),
    nCPTradedOrderNo BIGINT, sCPBrokerID VARCHAR(100), nOrderType BIGINT, nNewQuantity BIGINT, nTokenNumber BIGINT,
    cOpenClose VARCHAR(100), cOldOpenOrClose VARCHAR(100), cCoverUncover VARCHAR(100), cOldCoverOrUncover VARCHAR(100),
    cGiveUpFlag VARCHAR(100), sOldAccountCode VARCHAR(100), sParticipant VARCHAR(100), sOldParticipant VARCHAR(100),
    sInstrumentName VARCHAR(100), nExpiryDate BIGINT, nStrikePrice BIGINT, sOptionType VARCHAR(100), nCALevel BIGINT,
    nBookType BIGINT, nMarketSegmentId BIGINT, nExchangeCode BIGINT, nProOrClient BIGINT, sClient VARCHAR(100),
    sSubBrokerId VARCHAR(100), sDealerCode VARCHAR(100), cOrderStatus VARCHAR(100), sRemarks VARCHAR(100),
    nEntryTime BIGINT, nOrderTime BIGINT, cParticipantType VARCHAR(100), nAuctionNumber BIGINT, NSEttlementDays BIGINT,
    sSecurityDesc VARCHAR(100), nProductType BIGINT, sAmoID VARCHAR(100), sGroupAdminCode VARCHAR(100),
    nSpreadToken BIGINT, sSpreadSymbol VARCHAR(100), nLegIndicator BIGINT, nPreMarket BIGINT, nOMSId BIGINT,
    nAlgoFlag BIGINT, sCTCLId VARCHAR(100), sPINCODE VARCHAR(100), nStrategyId BIGINT, sExchTradeNumber VARCHAR(100),
    nTradedValue BIGINT
);

CREATE TABLE IF NOT EXISTS PreviousTradesResult LIKE PreviousTrades;

DELIMITER //

-- Takes the 54 values in the page's order; only sClient1 (empty: all clients), dateFrom and dateTo filter.
CREATE OR REPLACE PROCEDURE stp_FetchPreviousTrades(
    nNSEEQ INT, nBSEEQ INT, nMCXSXEQ INT, nNSESLBM INT, nNSEFUT INT, nNSEOPT INT, nBSEFUT INT, nBSEOPT INT,
    nMCXSXFUT INT, nMCXSXOPT INT, nMCX INT, nBSECOMMFUT INT, nNDX INT, nMCXSX INT, nBSX INT, nNSX INT, nBSESLBM INT,
    nToken INT, sSeries1 VARCHAR(100), nProCli INT, sUser VARCHAR(100), sClient1 VARCHAR(100), sSubBroker VARCHAR(100),
    nOrderNumber BIGINT, sGroup VARCHAR(100), nOrderType1 INT, nBuySell INT, dateFrom INT, dateTo INT,
    nMCXSXCUROPT INT, nNSECDSFUTCUR INT, nNSECDSOPTCUR INT, nNSECDSFUTIRT INT, nNSECDSFUTIRD INT, nNSECDSOPTIRT INT,
    nNSECDSOPTIRD INT, nDGCXFUT INT, nDGCXOPT INT, nBSEOTS INT, nNSECOMMFUT INT, nNSECOMMOPT INT, nSMXFUT INT,
    nSMXOPT INT, nGBOTFUT INT, nGBOTOPT INT, nCMEFUTT INT, nCMEOPT INT, nACEFUT INT, nMCXSXFIM INT, nBSECDSFUT INT,
    nBSECDSOPT INT, nMCXOPT INT, nNDXOPT INT, nBSECOMMOPT INT)
BEGIN
    DELETE FROM PreviousTradesResult;
    INSERT INTO PreviousTradesResult
        SELECT * FROM PreviousTrades
        WHERE (sClient1 = '' OR sClient = sClient1) AND nTradedTime BETWEEN dateFrom AND dateTo;
END //

CREATE OR REPLACE PROCEDURE stp_LoadAllPreviousTrades()
BEGIN
    SELECT * FROM PreviousTradesResult;
END //

DELIMITER ;
