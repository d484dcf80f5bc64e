using Xunit;

public class ExplanationTests
{
    [Fact]
    public void InitializeBuildsTheTables()
    {
        DB_Explanation.InitializeDB();
        Assert.True(DB_Explanation.ExplanationTable.ContainsKey(10001));
    }
}
