CREATE TABLE Employee (EmpID int IDENTITY(1,1) PRIMARY KEY, EmpName nvarchar(50) NOT NULL, EmpSalary int NOT NULL)
GO
CREATE PROCEDURE sp_getdetails AS
SELECT EmpID, EmpName, EmpSalary FROM Employee
GO
CREATE PROCEDURE sp_getdetails_id @EmpID int AS
SELECT EmpID, EmpName, EmpSalary FROM Employee WHERE EmpID = @EmpID
GO
CREATE PROCEDURE sp_deletedetails @EmpID int AS
DELETE FROM Employee WHERE EmpID = @EmpID
GO
CREATE PROCEDURE sp_updatedetails @EmpID int, @EmpName nvarchar(50), @EmpSalary int AS
UPDATE Employee SET EmpName = @EmpName, EmpSalary = @EmpSalary WHERE EmpID = @EmpID
GO
CREATE PROCEDURE sp_insertdetails @EmpName nvarchar(50), @EmpSalary int AS
INSERT INTO Employee (EmpName, EmpSalary) VALUES (@EmpName, @EmpSalary)
GO
