-- Staging additions for src/RolesPrivilegesDal.cs (loaded after tables.sql)
-- Remarks_Update_Sp records who changed a remark category and when, as the other reference lists do.
ALTER TABLE NH_CRM.REMARKS ADD COLUMN IF NOT EXISTS Updatedby INT NULL, ADD COLUMN IF NOT EXISTS DateUpdated DATETIME NULL;
