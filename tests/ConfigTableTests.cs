using System.Text;
using Xunit;

public class ConfigTableTests
{
    [Fact]
    public void A_table_is_read_through_ByteReader_with_quoted_cells()
    {
        // first line skipped, second the column names, then rows; the Image cell is quoted with a
        // comma, a doubled quote and a line break inside
        string csv = "\uFEFFhead types\r\nId,MinLevel,Price,Image,Level,ShowOrder,Display,Gender\r\n"
            + "9101,1,100,\"head,\"\"a\"\"\nb\",2,3,1,0\r\n"
            + "9102,5,200,plain,6,1,1,1\n";

        HeadTypeConfig.ReadConfig(Encoding.UTF8.GetBytes(csv));

        HeadTypeConfig first = HeadTypeConfig.ReadConfigItem(9101);
        Assert.Equal("head,\"a\"\nb", first.Image);
        Assert.Equal(100, first.Price);
        Assert.Equal(0, first.Gender);
        Assert.Equal(1, HeadTypeConfig.ReadConfigItem(9102).Gender);
        Assert.Null(HeadTypeConfig.ReadConfigItem(9103));
    }
}
