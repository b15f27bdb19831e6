using GarbeRel.AppHelper;
using Xunit;

namespace GarbeRel.Tests
{
    public class PaginationTests
    {
        static string Links(int total, int page)
        {
            var pagination = new Pagination(true) { BaseUrl = "/Home/RaoVat/", TotalRows = total, CurPage = page, PerPage = 10, Params = "?x=1", PrevLink = "Prev", NextLink = "Next" };
            return pagination.GetPageLinks();
        }

        [Fact]
        public void FirstPageLinksTheOthersAndTheNextOne()
        {
            Assert.Equal("<strong>1</strong><a href=\"/Home/RaoVat/2?x=1\">2</a><a href=\"/Home/RaoVat/3?x=1\">3</a><a href=\"/Home/RaoVat/2?x=1\">Next</a>", Links(25, 1));
        }

        [Fact]
        public void MiddlePageLinksBothWays()
        {
            Assert.Equal("<a href=\"/Home/RaoVat/1?x=1\">Prev</a><a href=\"/Home/RaoVat/1?x=1\">1</a><strong>2</strong><a href=\"/Home/RaoVat/3?x=1\">3</a><a href=\"/Home/RaoVat/3?x=1\">Next</a>", Links(25, 2));
        }

        [Fact]
        public void LastPageHasNoNextLink()
        {
            Assert.Equal("<a href=\"/Home/RaoVat/2?x=1\">Prev</a><a href=\"/Home/RaoVat/1?x=1\">1</a><a href=\"/Home/RaoVat/2?x=1\">2</a><strong>3</strong>", Links(25, 3));
        }

        [Fact]
        public void OnePageHasNoLinks()
        {
            Assert.Equal("", Links(10, 1));
        }
    }
}
