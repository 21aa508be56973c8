-- Views. Run by install step 3 as one batch.

-- == views: every uv_* the program reads ==
-- Every view keeps each row of its base table (left joins). An audit (b_Auditing) is the newest record
-- of the item (none: being audited), a picture (b_Attachment) the newest one with At_Index 1 (an item)
-- or of the row (ads, news, grades), with the address S_URL of its file server (b_Server).

-- uploaded files with the address of their file server
CREATE VIEW uv_Attachment AS SELECT t.*, v.S_URL FROM b_Attachment t LEFT JOIN b_Server v ON v.S_ID=t.S_ID;

-- supply offers with category, module (M_ID), audit, main picture and the company of the member
CREATE VIEW uv_Supply_UserInfo_City_Province AS SELECT t.*, y.PT_Name, y.M_ID,
 a.A_ID, a.A_IsAudited, a.A_Reason, a.A_Advice, f.At_ID, f.At_Path, v.S_URL,
 u.U_Name, u.U_Email, i.UI_Name, i.UI_Mobil, i.UI_LinkTelephone, i.UI_LinkQuHao, i.UI_LinkCard, i.UI_LinkFenJiHao,
 i.UI_Fax, i.UI_FaxGuoBao, i.UI_FHaoMa, i.UI_FJiHao, i.Province_ID, i.C_ID
FROM i_Supply t LEFT JOIN b_ProductType y ON y.PT_ID=t.PT_ID
LEFT JOIN b_Auditing a ON a.A_ID=(SELECT MAX(A_ID) FROM b_Auditing WHERE DescTabName='i_Supply' AND DescTabID=t.SD_ID)
LEFT JOIN b_Attachment f ON f.At_ID=(SELECT MAX(At_ID) FROM b_Attachment WHERE DescTabName='i_Supply' AND DescTabID=t.SD_ID AND At_Index=1)
LEFT JOIN b_Server v ON v.S_ID=f.S_ID LEFT JOIN u_User u ON u.U_ID=t.U_ID LEFT JOIN u_UserInfo i ON i.U_ID=t.U_ID;

-- machining (demand) offers, the same with the machining category
CREATE VIEW uv_Demand_UserInfo_City_Province AS SELECT t.*, y.MT_Name, y.M_ID,
 a.A_ID, a.A_IsAudited, a.A_Reason, a.A_Advice, f.At_Path, v.S_URL,
 u.U_Name, u.U_Email, i.UI_Name, i.UI_Mobil, i.UI_LinkTelephone, i.UI_LinkQuHao, i.UI_LinkCard, i.UI_LinkFenJiHao,
 i.UI_Fax, i.UI_FaxGuoBao, i.UI_FHaoMa, i.UI_FJiHao, i.Province_ID, i.C_ID
FROM i_Demand t LEFT JOIN i_MachiningType y ON y.MT_ID=t.MT_ID
LEFT JOIN b_Auditing a ON a.A_ID=(SELECT MAX(A_ID) FROM b_Auditing WHERE DescTabName='i_Demand' AND DescTabID=t.SD_ID)
LEFT JOIN b_Attachment f ON f.At_ID=(SELECT MAX(At_ID) FROM b_Attachment WHERE DescTabName='i_Demand' AND DescTabID=t.SD_ID AND At_Index=1)
LEFT JOIN b_Server v ON v.S_ID=f.S_ID LEFT JOIN u_User u ON u.U_ID=t.U_ID LEFT JOIN u_UserInfo i ON i.U_ID=t.U_ID;

-- brands with category, audit, main picture and the company of the member
CREATE VIEW uv_barnd AS SELECT t.*, y.PT_Name,
 a.A_ID, a.A_IsAudited, a.A_Reason, a.A_Advice, f.At_Path, v.S_URL,
 u.U_Name, u.U_Email, i.UI_Name, i.UI_Mobil, i.UI_LinkTelephone, i.UI_LinkQuHao, i.UI_LinkCard, i.UI_LinkFenJiHao,
 i.UI_Fax, i.UI_FaxGuoBao, i.UI_FHaoMa, i.UI_FJiHao, i.Province_ID, i.C_ID
FROM u_Barnd t LEFT JOIN b_ProductType y ON y.PT_ID=t.PT_ID
LEFT JOIN b_Auditing a ON a.A_ID=(SELECT MAX(A_ID) FROM b_Auditing WHERE DescTabName='u_Barnd' AND DescTabID=t.B_ID)
LEFT JOIN b_Attachment f ON f.At_ID=(SELECT MAX(At_ID) FROM b_Attachment WHERE DescTabName='u_Barnd' AND DescTabID=t.B_ID AND At_Index=1)
LEFT JOIN b_Server v ON v.S_ID=f.S_ID LEFT JOIN u_User u ON u.U_ID=t.U_ID LEFT JOIN u_UserInfo i ON i.U_ID=t.U_ID;

-- investment (agency) offers with category, module, audit, main picture and the company of the member
CREATE VIEW Uv_BusinessListInfo AS SELECT t.*, y.IT_Name, y.M_ID,
 a.A_ID, a.A_IsAudited, a.A_Reason, a.A_Advice, f.At_Path, v.S_URL,
 u.U_Name, u.U_Email, i.UI_Name, i.UI_Mobil, i.UI_LinkTelephone, i.UI_LinkQuHao, i.UI_LinkCard, i.UI_LinkFenJiHao,
 i.UI_Fax, i.UI_FaxGuoBao, i.UI_FHaoMa, i.UI_FJiHao, i.Province_ID, i.C_ID
FROM i_InviteBusinessmanInfo t LEFT JOIN i_InviteBusinessType y ON y.IT_ID=t.IT_ID
LEFT JOIN b_Auditing a ON a.A_ID=(SELECT MAX(A_ID) FROM b_Auditing WHERE DescTabName='i_InviteBusinessmanInfo' AND DescTabID=t.IBI_ID)
LEFT JOIN b_Attachment f ON f.At_ID=(SELECT MAX(At_ID) FROM b_Attachment WHERE DescTabName='i_InviteBusinessmanInfo' AND DescTabID=t.IBI_ID AND At_Index=1)
LEFT JOIN b_Server v ON v.S_ID=f.S_ID LEFT JOIN u_User u ON u.U_ID=t.U_ID LEFT JOIN u_UserInfo i ON i.U_ID=t.U_ID;

-- service offers with category, module, audit, main picture and the member
CREATE VIEW uv_Surrogateinfo AS SELECT t.*, y.ST_Name, y.M_ID,
 a.A_ID, a.A_IsAudited, a.A_Reason, a.A_Advice, f.At_Path, v.S_URL,
 u.U_Name, u.U_Email, i.UI_Name, i.Province_ID, i.C_ID
FROM i_ServiceInfo t LEFT JOIN i_ServiceType y ON y.ST_ID=t.ST_ID
LEFT JOIN b_Auditing a ON a.A_ID=(SELECT MAX(A_ID) FROM b_Auditing WHERE DescTabName='i_ServiceInfo' AND DescTabID=t.S_ID)
LEFT JOIN b_Attachment f ON f.At_ID=(SELECT MAX(At_ID) FROM b_Attachment WHERE DescTabName='i_ServiceInfo' AND DescTabID=t.S_ID AND At_Index=1)
LEFT JOIN b_Server v ON v.S_ID=f.S_ID LEFT JOIN u_User u ON u.U_ID=t.U_ID LEFT JOIN u_UserInfo i ON i.U_ID=t.U_ID;

-- exhibitions with category, module, audit, main picture and the member
CREATE VIEW uv_i_Show_UserInfo AS SELECT t.*, y.SHT_Name, y.M_ID,
 a.A_ID, a.A_IsAudited, a.A_Reason, a.A_Advice, f.At_Path, v.S_URL,
 u.U_Name, u.U_Email, i.UI_Name, i.Province_ID, i.C_ID
FROM i_ShowInfo t LEFT JOIN i_ShowType y ON y.SHT_ID=t.SHT_ID
LEFT JOIN b_Auditing a ON a.A_ID=(SELECT MAX(A_ID) FROM b_Auditing WHERE DescTabName='i_ShowInfo' AND DescTabID=t.SHI_ID)
LEFT JOIN b_Attachment f ON f.At_ID=(SELECT MAX(At_ID) FROM b_Attachment WHERE DescTabName='i_ShowInfo' AND DescTabID=t.SHI_ID AND At_Index=1)
LEFT JOIN b_Server v ON v.S_ID=f.S_ID LEFT JOIN u_User u ON u.U_ID=t.U_ID LEFT JOIN u_UserInfo i ON i.U_ID=t.U_ID;

-- job offers with the names of position, province, city and area, audit and the company of the member
CREATE VIEW uv_engage_city_post AS SELECT t.*, p.P_Name, r.Province_Name, c.C_Name, d.Area_Name,
 a.A_ID, a.A_IsAudited, a.A_Reason, a.A_Advice,
 u.U_Name, u.U_Email, i.UI_Name, i.UI_Mobil, i.UI_LinkTelephone, i.UI_LinkQuHao, i.UI_LinkCard, i.UI_LinkFenJiHao,
 i.UI_Fax, i.UI_FaxGuoBao, i.UI_FHaoMa, i.UI_FJiHao
FROM i_engageinfo t LEFT JOIN i_Post p ON p.P_ID=t.P_ID LEFT JOIN b_Province r ON r.Province_ID=t.Province_ID
LEFT JOIN b_City c ON c.C_ID=t.C_ID LEFT JOIN b_Area d ON d.Area_ID=t.Area_ID
LEFT JOIN b_Auditing a ON a.A_ID=(SELECT MAX(A_ID) FROM b_Auditing WHERE DescTabName='i_engageinfo' AND DescTabID=t.EI_ID)
LEFT JOIN u_User u ON u.U_ID=t.U_ID LEFT JOIN u_UserInfo i ON i.U_ID=t.U_ID;

-- the category tables with the name of their module (admin grids)
CREATE VIEW uv_i_MachiningTypeInfo AS SELECT t.*, m.M_CName FROM i_MachiningType t LEFT JOIN b_Module m ON m.M_ID=t.M_ID;
CREATE VIEW uv_i_ServiceTypeInfo AS SELECT t.*, m.M_CName FROM i_ServiceType t LEFT JOIN b_Module m ON m.M_ID=t.M_ID;
CREATE VIEW uv_i_ShowTypeInfo AS SELECT t.*, m.M_CName FROM i_ShowType t LEFT JOIN b_Module m ON m.M_ID=t.M_ID;
CREATE VIEW uv_i_InviteBusinessTypeInfo AS SELECT t.*, m.M_CName FROM i_InviteBusinessType t LEFT JOIN b_Module m ON m.M_ID=t.M_ID;

-- certificates of members with their picture and audit
CREATE VIEW uv_Certificate AS SELECT t.*, f.At_Path, v.S_URL, a.A_IsAudited, a.A_Reason, a.A_Advice
FROM u_Certificate t
LEFT JOIN b_Attachment f ON f.At_ID=(SELECT MAX(At_ID) FROM b_Attachment WHERE DescTabName='u_Certificate' AND DescTabID=t.CE_ID AND At_Index=1)
LEFT JOIN b_Server v ON v.S_ID=f.S_ID
LEFT JOIN b_Auditing a ON a.A_ID=(SELECT MAX(A_ID) FROM b_Auditing WHERE DescTabName='u_Certificate' AND DescTabID=t.CE_ID);

-- the news a company writes for its shop
CREATE VIEW uv_new AS SELECT * FROM u_News;

-- messages a member received. UR_ID is the receiving member, or, when M_SenderType is the module of an
-- item (1 supply, 2 machining, 3 investment, 4 service, 5 exhibition), the item written about: then R_ID
-- (the receiving member) is its owner, Title its title, type its module name, At_Path/S_URL its picture.
CREATE VIEW uv_RecverManage AS SELECT t.*,
 CASE t.M_SenderType WHEN '1' THEN s.U_ID WHEN '2' THEN d.U_ID WHEN '3' THEN b.U_ID WHEN '4' THEN e.U_ID WHEN '5' THEN h.U_ID ELSE t.UR_ID END AS R_ID,
 COALESCE(s.SD_Title, d.SD_Title, b.IBI_Title, e.S_Title, h.SHI_Title) AS Title, m.M_CName AS type, f.At_Path, v.S_URL
FROM u_Message t
LEFT JOIN i_Supply s ON t.M_SenderType='1' AND s.SD_ID=t.UR_ID
LEFT JOIN i_Demand d ON t.M_SenderType='2' AND d.SD_ID=t.UR_ID
LEFT JOIN i_InviteBusinessmanInfo b ON t.M_SenderType='3' AND b.IBI_ID=t.UR_ID
LEFT JOIN i_ServiceInfo e ON t.M_SenderType='4' AND e.S_ID=t.UR_ID
LEFT JOIN i_ShowInfo h ON t.M_SenderType='5' AND h.SHI_ID=t.UR_ID
LEFT JOIN b_Module m ON t.M_SenderType IN ('1','2','3','4','5') AND CAST(m.M_ID AS CHAR)=t.M_SenderType
LEFT JOIN b_Attachment f ON f.At_ID=(SELECT MAX(At_ID) FROM b_Attachment WHERE At_Index=1 AND DescTabID=t.UR_ID AND DescTabName=
 CASE t.M_SenderType WHEN '1' THEN 'i_Supply' WHEN '2' THEN 'i_Demand' WHEN '3' THEN 'i_InviteBusinessmanInfo' WHEN '4' THEN 'i_ServiceInfo' WHEN '5' THEN 'i_ShowInfo' END)
LEFT JOIN b_Server v ON v.S_ID=f.S_ID;

-- of those, the messages about an item
CREATE VIEW uv_receivebusinessmessage AS SELECT * FROM uv_RecverManage WHERE M_SenderType IN ('1','2','3','4','5');

-- messages a member sent (U_ID), with the company (or person) name and contact of the receiving member
CREATE VIEW uv_SendMessage AS SELECT t.*, COALESCE(i.UI_Name, p.UI_Name) AS UI_Name, i.UI_LinkMan
FROM uv_RecverManage t LEFT JOIN u_UserInfo i ON i.U_ID=t.R_ID LEFT JOIN u_Individual p ON p.U_ID=t.R_ID;

-- orders with the title of the supply offer ordered
CREATE VIEW uv_OrderFormInfo AS SELECT t.*, s.SD_Title FROM o_OrderForm t LEFT JOIN i_Supply s ON s.SD_ID=t.SD_ID;

-- bidding periods of keywords: TipTopMoney the highest bid (0 without bids), UT_Money1 the highest bid
-- of the first winner U_ID1 (the final price once the period ended), BidNumber the number of bids
CREATE VIEW uv_KeywordTimesInfo AS SELECT t.*, k.KI_Name, k.KI_SearchNum,
 IFNULL((SELECT MAX(UT_Money) FROM u_UsercontestTimes WHERE KT_ID=t.KT_ID), 0) AS TipTopMoney,
 IFNULL((SELECT MAX(UT_Money) FROM u_UsercontestTimes WHERE KT_ID=t.KT_ID AND U_ID=t.U_ID1), 0) AS UT_Money1,
 (SELECT COUNT(*) FROM u_UsercontestTimes WHERE KT_ID=t.KT_ID) AS BidNumber
FROM b_KeywordTimes t LEFT JOIN b_Keyword k ON k.KI_ID=t.KI_ID;

-- bids with the name and shop page of the bidding member
CREATE VIEW uv_Userforkeywordtimes AS SELECT t.*, u.U_Name, u.U_HtmlPage FROM u_UsercontestTimes t LEFT JOIN u_User u ON u.U_ID=t.U_ID;

-- bids with their bidding period (winners U_ID1..3 once KT_EndSign is 1) and keyword
CREATE VIEW uv_abortedkeywordinfo AS SELECT t.*, p.KI_ID, p.KT_Title, p.KT_BeginTime, p.KT_EndTime, p.KT_BasePrice,
 p.KT_EndSign, p.KT_EndPrice, p.U_ID1, p.U_ID2, p.U_ID3, k.KI_Name
FROM u_UsercontestTimes t LEFT JOIN b_KeywordTimes p ON p.KT_ID=t.KT_ID LEFT JOIN b_Keyword k ON k.KI_ID=p.KI_ID;

-- remittances with their audit
CREATE VIEW uv_Remit AS SELECT t.*, a.A_ID, a.A_IsAudited FROM u_Remit t
LEFT JOIN b_Auditing a ON a.A_ID=(SELECT MAX(A_ID) FROM b_Auditing WHERE DescTabName='u_Remit' AND DescTabID=t.R_ID);

-- finance records with their type
CREATE VIEW uv_Finance AS SELECT t.*, y.FT_Type FROM b_Finance t LEFT JOIN b_FinanceType y ON y.FT_ID=t.FT_ID;

-- top-ups with their payment method
CREATE VIEW uv_InputMoneyInfo_PayMathod AS SELECT t.*, p.PM_Name FROM u_InputMoney t LEFT JOIN b_PayMathod p ON p.PM_ID=t.PM_ID;

-- the accounts and what was spent from them, with the name of the member
CREATE VIEW uv_cashacount AS SELECT t.*, u.U_Name FROM u_UserAccount t LEFT JOIN u_User u ON u.U_ID=t.U_ID;
CREATE VIEW uv_fictitiouacount AS SELECT t.*, u.U_Name FROM u_FictitiouCount t LEFT JOIN u_User u ON u.U_ID=t.U_ID;
CREATE VIEW uv_FictitiouConsumptionlist AS SELECT t.*, u.U_Name FROM u_FictitiouConsumption t LEFT JOIN u_User u ON u.U_ID=t.U_ID;
CREATE VIEW uv_u_AccountConsumptionList AS SELECT t.*, u.U_Name FROM u_AccountConsumption t LEFT JOIN u_User u ON u.U_ID=t.U_ID;

-- ads with the name of their place and their uploaded picture
CREATE VIEW uv_b_AdInfo AS SELECT t.*, p.AP_Name, f.At_ID, f.At_Path, v.S_URL FROM b_AdInfo t
LEFT JOIN b_AdPlaceInfo p ON p.AP_ID=t.AP_ID
LEFT JOIN b_Attachment f ON f.At_ID=(SELECT MAX(At_ID) FROM b_Attachment WHERE DescTabName='b_AdInfo' AND DescTabID=t.AD_ID)
LEFT JOIN b_Server v ON v.S_ID=f.S_ID;

-- ad places with the name of their type
CREATE VIEW uv_AdPlaceInfoType AS SELECT t.*, y.AT_Name FROM b_AdPlaceInfo t LEFT JOIN b_AdPlaceType y ON y.AT_ID=t.AT_ID;

-- modules with the name of their parent module (M_PName, empty for base modules)
CREATE VIEW uv_module AS SELECT t.*, p.M_CName AS M_PName FROM b_Module t LEFT JOIN b_Module p ON p.M_ID=t.M_PID;

-- news with their uploaded picture
CREATE VIEW uv_n_NewsInfo AS SELECT t.*, f.At_Path, v.S_URL FROM n_News t
LEFT JOIN b_Attachment f ON f.At_ID=(SELECT MAX(At_ID) FROM b_Attachment WHERE DescTabName='n_News' AND DescTabID=t.NS_ID)
LEFT JOIN b_Server v ON v.S_ID=f.S_ID;

-- comments on news with the shop page of the member who wrote them (guests: U_ID 0)
CREATE VIEW uv_NewsDiscussInfo AS SELECT t.*, u.U_HtmlPage FROM n_NewsDiscuss t LEFT JOIN u_User u ON u.U_ID=t.U_ID;

-- member grades with their picture
CREATE VIEW uv_UserGrade AS SELECT t.*, f.At_Path, v.S_URL FROM b_UserGrade t
LEFT JOIN b_Attachment f ON f.At_ID=(SELECT MAX(At_ID) FROM b_Attachment WHERE DescTabName='b_UserGrade' AND DescTabID=t.UG_ID)
LEFT JOIN b_Server v ON v.S_ID=f.S_ID;

-- members with company details (a u_UserInfo row: company members, not individuals), the names of province, city, area and company type, and audit
CREATE VIEW uv_userinfo AS SELECT t.*, i.UI_Name, i.UI_Character, i.UI_Sex, i.UT_ID, i.U_Type, i.U_Way,
 i.Province_ID, i.C_ID, i.Area_ID, r.Province_Name, c.C_Name, d.Area_Name, y.UT_Type, a.A_ID, a.A_IsAudited
FROM u_User t JOIN u_UserInfo i ON i.U_ID=t.U_ID LEFT JOIN b_Province r ON r.Province_ID=i.Province_ID
LEFT JOIN b_City c ON c.C_ID=i.C_ID LEFT JOIN b_Area d ON d.Area_ID=i.Area_ID LEFT JOIN u_UserType y ON y.UT_ID=i.UT_ID
LEFT JOIN b_Auditing a ON a.A_ID=(SELECT MAX(A_ID) FROM b_Auditing WHERE DescTabName='u_User' AND DescTabID=t.U_ID);

-- job applications (U_ID the applicant) with the job, its position and the name of the applicant
CREATE VIEW uv_JobResume AS SELECT t.*, e.EI_Job, p.P_Name, d.UI_Name FROM u_JobResume t
LEFT JOIN i_engageinfo e ON e.EI_ID=t.EI_ID LEFT JOIN i_Post p ON p.P_ID=e.P_ID LEFT JOIN u_Individual d ON d.U_ID=t.U_ID;

-- favourites (DescTabName the table of the item) of the business modules, with the title and the
-- publishing date of the item
CREATE VIEW uv_favoriteallbusinesslist AS SELECT t.*,
 COALESCE(s.SD_Title, d.SD_Title, b.IBI_Title, e.S_Title, h.SHI_Title) AS Title,
 COALESCE(s.SD_PublishDate, d.SD_PublishDate, b.IBI_PublishDate, e.S_AddTime, h.SHI_AddTime) AS At_PulishDate
FROM u_Favorite t
LEFT JOIN i_Supply s ON t.DescTabName='i_Supply' AND s.SD_ID=t.DescTabID
LEFT JOIN i_Demand d ON t.DescTabName='i_Demand' AND d.SD_ID=t.DescTabID
LEFT JOIN i_InviteBusinessmanInfo b ON t.DescTabName='i_InviteBusinessmanInfo' AND b.IBI_ID=t.DescTabID
LEFT JOIN i_ServiceInfo e ON t.DescTabName='i_ServiceInfo' AND e.S_ID=t.DescTabID
LEFT JOIN i_ShowInfo h ON t.DescTabName='i_ShowInfo' AND h.SHI_ID=t.DescTabID
WHERE t.DescTabName IN ('i_Supply','i_Demand','i_InviteBusinessmanInfo','i_ServiceInfo','i_ShowInfo');

-- of those, the supply offers
CREATE VIEW uv_SupplyFavorite AS SELECT * FROM uv_favoriteallbusinesslist WHERE DescTabName='i_Supply';

-- the other favourites: companies (u_User), brands, jobs, news, with their title and date
CREATE VIEW uv_Favoriteotherlist AS SELECT t.*,
 COALESCE(i.UI_Name, b.B_Type, e.EI_Job, n.NS_NewsName) AS Title,
 COALESCE(u.U_RegDate, b.addtime, e.EI_AddDate, n.NS_AddTime) AS At_PulishDate
FROM u_Favorite t
LEFT JOIN u_User u ON t.DescTabName='u_User' AND u.U_ID=t.DescTabID LEFT JOIN u_UserInfo i ON i.U_ID=u.U_ID
LEFT JOIN u_Barnd b ON t.DescTabName='u_Barnd' AND b.B_ID=t.DescTabID
LEFT JOIN i_engageinfo e ON t.DescTabName='i_engageinfo' AND e.EI_ID=t.DescTabID
LEFT JOIN n_News n ON t.DescTabName='n_News' AND n.NS_ID=t.DescTabID
WHERE t.DescTabName NOT IN ('i_Supply','i_Demand','i_InviteBusinessmanInfo','i_ServiceInfo','i_ShowInfo');
