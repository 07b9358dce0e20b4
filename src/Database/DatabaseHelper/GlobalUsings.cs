// The data-access classes name the helper as DatabaseHelper.ExecuteQuery from namespaces of their own.
global using DatabaseHelper = Database.DatabaseHelper;
