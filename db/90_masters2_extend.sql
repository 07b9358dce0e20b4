-- Masters II: columns its screens need on tables other areas create.
-- UserProfile keeps a user's e-mail, mobile and remark on the foundation's mLogin.
ALTER TABLE mLogin ADD COLUMN IF NOT EXISTS Email VARCHAR(150) NULL;
ALTER TABLE mLogin ADD COLUMN IF NOT EXISTS Mobile VARCHAR(30) NULL;
ALTER TABLE mLogin ADD COLUMN IF NOT EXISTS Remark VARCHAR(500) NULL;
