using IxleVan.Client.BLL;
using Xunit;

namespace Tests.ClientBLL
{
    /// <summary>
    /// J15: organisation name, pinyin initials and Wubi initials from the data service.
    /// </summary>
    public class DataServiceLookupTests
    {
        [Fact]
        public void OrganisationNamePinyinAndWubi()
        {
            Assert.Equal("内科", CALRORA_Utility.getJGMCbyJGBM("010101"));
            Assert.Equal("", CALRORA_Utility.getJGMCbyJGBM("9999"));
            Assert.Equal("DYRMYY", CALRORA_Utility.getPYM("第一人民医院"));
            Assert.Equal("TGWNAB", CALRORA_Utility.getWBM("第一人民医院"));
        }
    }
}
