-- The rows the program needs to run. Run by install step 3 as one batch.

INSERT INTO b_WebInfo (WI_Name, WI_InputType, WI_InputSize, WI_WebMoney, WI_NoteText, WI_EmailText, WI_ForbidName)
VALUES ('', 'jpg;jpeg;gif;png;bmp;swf', 2048, '商务币', '', '', '');

INSERT INTO b_UserRole (UR_ID, UR_Name) VALUES (1, '超级管理员');
INSERT INTO b_RolePopedom (UR_ID, RP_Table) VALUES
 (1, 'b_AdInfo'), (1, 'b_AdPlaceInfo'), (1, 'b_AdPlaceType'), (1, 'b_Finance'), (1, 'b_FinanceType'),
 (1, 'b_HTMLPageSet'), (1, 'b_IndexSEO'), (1, 'b_Module'), (1, 'b_PayMathod'), (1, 'b_UserGradePopedom'),
 (1, 'i_Demand'), (1, 'i_InviteBusinessType'), (1, 'i_InviteBusinessmanInfo'), (1, 'i_MachiningType'),
 (1, 'i_ServiceInfo'), (1, 'i_ServiceType'), (1, 'i_ShowInfo'), (1, 'i_ShowType'), (1, 'i_Supply'),
 (1, 'i_engageinfo'), (1, 'u_Barnd'), (1, 'u_Invoice'), (1, 'u_Remit');

INSERT INTO b_Server (S_Name, S_Path, S_URL, S_IsCurrent) VALUES ('本站', 'Upload/', '/Upload/', 1);

-- == money ==
INSERT INTO b_FaithSet (BF_ErrMoney, BF_ErrFath, BF_Money, BF_Fath) VALUES (5, 5, 10, 10);
INSERT INTO b_FinanceType (FT_Type) VALUES ('充值');
INSERT INTO b_PayMathod (PM_Name, PM_Remark) VALUES ('银行汇款', '');
-- == supply ==
-- product categories have no admin page: a first top-level category of the supply module (M_ID 1) and a child
INSERT INTO b_ProductType (PT_ID, PT_Name, PT_ParentID, M_ID) VALUES (1, '综合', 0, 1), (2, '其他', 1, 1);
-- == services ==
INSERT INTO i_Post (P_ID, P_Name, P_ParentID) VALUES
 (1, '管理', 0), (2, '技术', 0), (3, '销售', 0),
 (4, '总经理', 1), (5, '行政人员', 1), (6, '工程师', 2), (7, '技术员', 2), (8, '销售经理', 3), (9, '业务员', 3);
-- == content ==
INSERT INTO b_Module (M_ID, M_PID, M_CName, M_EName, M_Order) VALUES
 (1, 0, '供求信息', 'offer', 1), (2, 0, '加工信息', 'machining', 2), (3, 0, '招商代理信息', 'investment', 3),
 (4, 0, '服务信息', 'service', 4), (5, 0, '展会信息', 'exhibition', 5);

INSERT INTO b_IndexSEO (M_ID, IS_Title) VALUES
 (-5, '首页'), (-4, '品牌'), (-3, '企业'), (-2, '资讯'), (-1, '人才'),
 (1, '供求信息'), (2, '加工信息'), (3, '招商代理信息'), (4, '服务信息'), (5, '展会信息');

INSERT INTO b_SEOInfo (M_ID, SO_ListTitle, SO_ListKW, SO_ListDSP, SO_InfoTitle, SO_InfoKW, SO_InfoDSP) VALUES
 (1, '供求信息', '{keyword}', '{keyword}', '{keyword}', '{keyword}', '{keyword}'),
 (2, '加工信息', '{keyword}', '{keyword}', '{keyword}', '{keyword}', '{keyword}'),
 (3, '招商代理信息', '{keyword}', '{keyword}', '{keyword}', '{keyword}', '{keyword}'),
 (4, '服务信息', '{keyword}', '{keyword}', '{keyword}', '{keyword}', '{keyword}'),
 (5, '展会信息', '{keyword}', '{keyword}', '{keyword}', '{keyword}', '{keyword}'),
 (6, '人才招聘', '{keyword}', '{keyword}', '{keyword}', '{keyword}', '{keyword}'),
 (-1, '人才', '{keyword}', '{keyword}', '{keyword}', '{keyword}', '{keyword}'),
 (-3, '企业', '{keyword}', '{keyword}', '{keyword}', '{keyword}', '{keyword}'),
 (-4, '品牌', '{keyword}', '{keyword}', '{keyword}', '{keyword}', '{keyword}');
