-- Sample data: three challans of two customers, items Released, ReleasedAndPrinted and Tested,
-- and a sign-in user for each role. The README's users and the tests rely on these rows.

INSERT INTO tbUserMaster (UserID, UserNm, Password, UserRole) VALUES
    (1, 'officer', 'officer123', 'Reviewing Officer'),
    (2, 'staff', 'staff123', 'Office Staff'),
    (3, 'tester', 'tester123', 'Testing Personnel');

INSERT INTO tbCustMaster (CustID, CustNm, CustAddress) VALUES
    (1, 'Fabrikam Industries', ', Unit 5, Example Industrial Estate, Example City'),
    (2, 'Northwind Forge', ', 12 Sample Road, Example Town');

INSERT INTO tbChallanMaster (ChallanID, CustID, ChallanDate, Cust_ChallanNo, Cust_ChallanDate) VALUES
    (1, 1, '2026-08-03', 'FAB/101', '2026-08-01'),
    (2, 2, '2026-08-10 11:30', 'NWF/55', '2026-08-08'),
    (3, 1, '2026-08-20', 'FAB/117', '2026-08-19');

INSERT INTO tbSpecification (SpecID, SpecNm) VALUES
    (1, 'EN 10222-5'),
    (2, 'EN 10250-2');

INSERT INTO tbGradeMaster (GradeID, SpecID, GradeCode) VALUES
    (1, 1, 'X2CrNiMo17-12-2'),
    (2, 1, '1.4404'),
    (3, 2, 'S355J2G3');

INSERT INTO tbChallanItem (ItemID, ChallanID, ItemNm, ItemDescription, Specification, Grade, Status, TestedDate, ReleasedDate) VALUES
    (1, 1, 'CH-1001', 'Forged flange', 1, '1,2', 'Released', '2026-08-05', '2026-08-06'),
    (2, 2, 'CH-1002', 'Round bar', 2, '3', 'ReleasedAndPrinted', '2026-08-12', '2026-08-13'),
    (3, 3, 'CH-1003', 'Plate', 1, '1', 'Tested', '2026-08-22', NULL);

INSERT INTO tbTestTypeMaster (TestTypeID, TestTypeNm) VALUES
    (1, 'Chemical Analysis'),
    (2, 'Visual Inspection');

INSERT INTO tbTestParaMaster (ParaID, TestTypeID, ParaNm, Unit, ParaDataType) VALUES
    (1, 1, 'Carbon (C)', '%', 1),
    (2, 1, 'Chromium (Cr)', '%', 1),
    (3, 1, 'Nickel (Ni)', '%', 1),
    (4, 1, 'Molybdenum (Mo)', '%', 1),
    (5, 2, 'Surface Condition', NULL, 2);

-- Under EN 10222-5: carbon an upper bound only, chromium both, nickel a lower bound only, molybdenum none.
INSERT INTO tbParaLimit (SpecID, ParaID, MinValue, `MaxValue`) VALUES
    (1, 1, 0.000, 0.030),
    (1, 2, 16.500, 18.500),
    (1, 3, 10.000, NULL),
    (2, 1, 0.000, 0.220);

INSERT INTO tbSampleTest (TestID, ItemID) VALUES (1, 1), (2, 2), (3, 3);

INSERT INTO tbSampleTestType (TestID, TestTypeID, Quantity) VALUES
    (1, 1, 2), (1, 2, 1), (2, 1, 1), (3, 1, 2);

-- Item CH-1001's second nickel specimen has no result, and no molybdenum was measured on it.
INSERT INTO tbSampleTestDetails (TestID, ParaID, SampleIterationNo, Result) VALUES
    (1, 1, 1, '0.021'), (1, 1, 2, '0.024'),
    (1, 2, 1, '17.20'), (1, 2, 2, '17.35'),
    (1, 3, 1, '10.40'), (1, 3, 2, NULL),
    (1, 5, 1, 'Free from defects'),
    (2, 1, 1, '0.180'),
    (3, 1, 1, '0.019'), (3, 1, 2, '0.020'),
    (3, 2, 1, '17.05'), (3, 2, 2, '17.10');

INSERT INTO tbTestMethod (TestID, TestTypeID, TestMethodNm, UserID, Remark) VALUES
    (1, 1, 'Spark OES', 3, 'Conforms'),
    (1, 2, 'Visual, unaided eye', 3, 'Satisfactory'),
    (2, 1, 'Spark OES', 3, 'Conforms'),
    (3, 1, 'Spark OES', 3, 'Awaiting review');
