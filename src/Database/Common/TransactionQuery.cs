namespace Database.Common
{
    /// <summary>
    /// One procedure call of a TransactionQueryList: its parameters, the keys it hands back
    /// (PrimaryKeyList) and the parameters it takes from the keys of an earlier query
    /// (ForeignKeyList, SourceKey here, TargetKey in the query at PrimaryKeyQueryIndex).
    /// </summary>
    public class TransactionQuery
    {
        public string ProcedureName { get; set; }

        public ParameterList SQLParameters { get; set; } = new ParameterList();

        public PrimaryKeyList PrimaryKeyList { get; set; } = new PrimaryKeyList();

        public ForeignKeyList ForeignKeyList { get; set; } = new ForeignKeyList();

        public int PrimaryKeyQueryIndex { get; set; }
    }

    /// <summary>
    /// How ExecuteQuery runs a command; a bare procedure name always runs as a stored procedure.
    /// </summary>
    public enum CommandType
    {
        StoredProcedure = 0,
        Text = 1
    }
}
