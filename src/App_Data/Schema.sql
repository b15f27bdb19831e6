-- The site's database for SQLite: one table a class that GarbeRelEntities maps (columns as the
-- class's properties), and the rows that no page of the site creates.
-- The scripts make App_Data/GarbeRel.db from this file when it is missing.
PRAGMA encoding = 'UTF-8';

CREATE TABLE DetailPapers (
    DetailId INTEGER PRIMARY KEY,
    idPaper INTEGER,
    Number INTEGER,
    ImageUrl NVARCHAR
);
CREATE TABLE NewPaper (
    idPaper INTEGER PRIMARY KEY,
    Number INTEGER,
    ImageUrl NVARCHAR,
    ImageAlt NVARCHAR,
    IsActive BIT,
    IsRemove BIT,
    Datetime DATETIME
);
CREATE TABLE udv_Advertise (
    AdvID INTEGER PRIMARY KEY,
    AdvName NVARCHAR,
    AdvName_en NVARCHAR,
    AdvWidth INTEGER,
    AdvHeight INTEGER,
    CateID INTEGER,
    AdvURL NVARCHAR,
    AdvLink NVARCHAR,
    AddedBy NVARCHAR,
    AddedDate DATETIME,
    UpdatedBy NVARCHAR,
    UpdatedDate DATETIME,
    ReleaseDate DATETIME,
    ExpireDate DATETIME,
    IsFlash BIT,
    IsCode BIT,
    Position INTEGER,
    DisplayOrder INTEGER,
    IsActive BIT,
    ClickCount INTEGER,
    CustomerName NVARCHAR,
    Address NVARCHAR,
    Phone NVARCHAR,
    Fax NVARCHAR,
    Email NVARCHAR
);
CREATE TABLE udv_ApproveNews (
    ID INTEGER PRIMARY KEY,
    ArticleID INTEGER,
    PostionID INTEGER,
    DisplayOder INTEGER,
    IsRemove INTEGER
);
CREATE TABLE udv_ArticleComments (
    CommentID INTEGER PRIMARY KEY,
    UserID UNIQUEIDENTIFIER,
    ArticleID INTEGER,
    Title NVARCHAR,
    Levels INTEGER,
    Comment NVARCHAR,
    DisplayOrder INTEGER,
    IsActive BIT,
    AddedDate DATETIME,
    UpdatedDate DATETIME,
    UpdatedBy NVARCHAR,
    AddedBy NVARCHAR
);
CREATE TABLE udv_ArticleImages (
    ImageID INTEGER PRIMARY KEY,
    ArticleID INTEGER,
    ImageUrl NVARCHAR,
    ImageAlt NVARCHAR,
    AddedDate DATETIME
);
CREATE TABLE udv_Articles (
    ArticleID INTEGER PRIMARY KEY,
    Title NVARCHAR,
    Abstract NVARCHAR,
    Body NVARCHAR,
    CateID INTEGER,
    MetaDescription NVARCHAR,
    MetaKeywords NVARCHAR,
    ImageUrl NVARCHAR,
    ImageAlt NVARCHAR,
    ReleaseDate DATETIME,
    ExpireDate DATETIME,
    StatusID INTEGER,
    TotalRating INTEGER,
    ViewCount INTEGER,
    DisplayOrder INTEGER,
    AddedDate DATETIME,
    AddedBy INTEGER,
    UpdatedDate DATETIME,
    UpdatedBy NVARCHAR,
    IsApproved BIT,
    IsVideo BIT,
    IsPhoto BIT,
    IsTop BIT,
    CommentsEnabled BIT,
    OnlyForMembers BIT,
    ApprovedComments BIT,
    IsPayment BIT,
    RankID INTEGER
);
CREATE TABLE udv_Author (
    AuthorID INTEGER PRIMARY KEY,
    AuthorName NVARCHAR
);
CREATE TABLE udv_BoxNewIndex (
    BoxID INTEGER PRIMARY KEY,
    CateID INTEGER,
    PositionID INTEGER,
    IsActive INTEGER,
    NumberArt INTEGER,
    SortView BIT,
    SortPosition BIT,
    SortDateAdd BIT,
    SortComment BIT,
    SortTop BIT
);
CREATE TABLE udv_Carrer (
    ID INTEGER PRIMARY KEY,
    Name NVARCHAR,
    IsRemove BIT
);
CREATE TABLE udv_CateChildOfCateIndex (
    ID INTEGER PRIMARY KEY,
    CateID INTEGER,
    CateIDChild INTEGER
);
CREATE TABLE udv_CateGalleryImage (
    GalleryID INTEGER PRIMARY KEY,
    AddedDate DATETIME,
    UpdatedDate DATETIME,
    AddedBy NVARCHAR,
    UpdatedBy NVARCHAR,
    Remove BIT,
    Title NVARCHAR,
    Title_en NVARCHAR,
    Description NVARCHAR,
    Description_en NVARCHAR,
    DisplayOrder INTEGER,
    ParentID INTEGER,
    IsActive BIT,
    IsTop BIT,
    MetaDescription NVARCHAR,
    MetaKeywords NVARCHAR,
    PagingSize INTEGER,
    UrlRewrite NVARCHAR,
    ImageUrl NVARCHAR,
    ViewCount INTEGER,
    TotalRatting INTEGER,
    CateID INTEGER,
    ReleaseDate DATETIME,
    ExpireDate DATETIME
);
CREATE TABLE udv_CateGalleryImageComment (
    CommentID INTEGER PRIMARY KEY,
    GalleryID INTEGER,
    Title NVARCHAR,
    Levels INTEGER,
    Comment NVARCHAR,
    DisplayOrder INTEGER,
    IsActive BIT,
    AddedDate DATETIME,
    UpdatedDate DATETIME,
    UpdatedBy NVARCHAR,
    AddedBy NVARCHAR
);
CREATE TABLE udv_Categories (
    CateID INTEGER PRIMARY KEY,
    AddedDate DATETIME,
    UpdatedDate DATETIME,
    AddedBy NVARCHAR,
    UpdatedBy NVARCHAR,
    Remove BIT,
    Title NVARCHAR,
    Title_en NVARCHAR,
    Description NVARCHAR,
    Description_en NVARCHAR,
    ImageUrl NVARCHAR,
    ImageAlt NVARCHAR,
    DisplayOrder INTEGER,
    ParentID INTEGER,
    IsActive BIT,
    IsTop BIT,
    MetaDescription NVARCHAR,
    MetaKeywords NVARCHAR,
    PagingSize INTEGER,
    UrlRewrite NVARCHAR,
    Positon INTEGER
);
CREATE TABLE udv_Contact (
    ContactID INTEGER PRIMARY KEY,
    CateID INTEGER,
    FullName NVARCHAR,
    Address NVARCHAR,
    Tel NVARCHAR,
    Email NVARCHAR,
    Title NVARCHAR,
    Content1 NVARCHAR,
    AddedDate DATETIME,
    ViewStatus BIT,
    ReplyStatus BIT,
    UpdatedDate DATETIME
);
CREATE TABLE udv_ContactAnswer (
    AnswerID INTEGER PRIMARY KEY,
    ContactID INTEGER,
    AnswerTitle NVARCHAR,
    AnswerContent NVARCHAR,
    AddedDate DATETIME,
    AddedBy NVARCHAR
);
CREATE TABLE udv_Files (
    FileID INTEGER PRIMARY KEY,
    UserID UNIQUEIDENTIFIER,
    CateID INTEGER,
    FileURL NVARCHAR,
    FileType NVARCHAR,
    FileSize FLOAT,
    Title NVARCHAR,
    Description NVARCHAR,
    AddedDate DATETIME,
    AddedBy NVARCHAR,
    UpdatedDate DATETIME,
    UpdatedBy NVARCHAR,
    TotalViews INTEGER,
    IsActive BIT,
    IsTop BIT,
    DisplayOrder INTEGER,
    ImageUrl NVARCHAR,
    ImageAlt NVARCHAR,
    TotalDown INTEGER,
    IsRemove BIT,
    MetaKeywork NVARCHAR,
    MetaDescription NVARCHAR,
    UnitsDistribute NVARCHAR,
    Abstract NVARCHAR
);
CREATE TABLE udv_GalleryImage (
    ImageID INTEGER PRIMARY KEY,
    GalleryID INTEGER,
    ImageUrl NVARCHAR,
    ImageAlt NVARCHAR,
    Title NVARCHAR,
    Description NVARCHAR,
    DisplayOrder INTEGER,
    IsTop BIT
);
CREATE TABLE udv_LandPrice (
    ID INTEGER PRIMARY KEY,
    District NVARCHAR,
    Decision NVARCHAR,
    Description NVARCHAR,
    IsRemove BIT,
    Year NVARCHAR,
    IsActive BIT,
    DisplayOder INTEGER,
    Title NVARCHAR
);
CREATE TABLE udv_LinkOutSite (
    ID INTEGER PRIMARY KEY,
    Title NVARCHAR,
    UrlArticle NVARCHAR,
    IsRemove BIT,
    SourcePage INTEGER,
    Abstract NVARCHAR,
    AddedDate DATETIME
);
CREATE TABLE udv_MenuItem (
    MenuId INTEGER PRIMARY KEY,
    CateId INTEGER,
    Positon INTEGER,
    DisplayOder INTEGER,
    IsActivce BIT,
    IsRemove INTEGER,
    ParentCateId INTEGER
);
CREATE TABLE udv_Permissions (
    RoleId UNIQUEIDENTIFIER PRIMARY KEY,
    WebmasterTool BIT,
    Company BIT,
    Category BIT,
    Product BIT,
    Article BIT,
    Contact BIT,
    Watermark BIT,
    ManagerUser BIT,
    SlideShow BIT,
    DownloadFile BIT,
    SupportOnline BIT,
    Weblink BIT,
    GalleryVideo BIT,
    GalleryPhoto BIT,
    GalleryImage BIT,
    NewsLetter BIT,
    Comment BIT,
    Vote BIT,
    Advertising BIT,
    RewriteURL BIT,
    Mailserver BIT,
    MailClient BIT,
    Calendar BIT,
    MessageBoards BIT,
    ChatRoom BIT
);
CREATE TABLE udv_PhotoComments (
    CommentID INTEGER PRIMARY KEY,
    UserID UNIQUEIDENTIFIER,
    PhotoID INTEGER,
    Title NVARCHAR,
    Levels INTEGER,
    Comment NVARCHAR,
    DisplayOrder INTEGER,
    IsActive BIT,
    AddedDate DATETIME,
    UpdatedDate DATETIME,
    UpdatedBy NVARCHAR,
    AddedBy NVARCHAR
);
CREATE TABLE udv_PostionAdv (
    PAID INTEGER PRIMARY KEY,
    NamePA NVARCHAR,
    Width INTEGER,
    Height INTEGER
);
CREATE TABLE udv_PowerCutSchedule (
    ScheduleID INTEGER PRIMARY KEY,
    DateCut DATETIME,
    Description NVARCHAR,
    IsRemove BIT,
    IsActive BIT
);
CREATE TABLE udv_Products (
    ProductID INTEGER PRIMARY KEY,
    Title NVARCHAR,
    CateID INTEGER
);
CREATE TABLE udv_Province (
    ProvinceID INTEGER PRIMARY KEY,
    ProvinceName NVARCHAR
);
CREATE TABLE udv_RankArticles (
    RankID INTEGER PRIMARY KEY,
    RankName NVARCHAR,
    Royalty INTEGER
);
CREATE TABLE udv_RaoVat (
    ID INTEGER PRIMARY KEY,
    Title NVARCHAR,
    Abstract NVARCHAR,
    Description NVARCHAR,
    CateID INTEGER,
    ProvinceID INTEGER,
    ImageUrl NVARCHAR,
    AddedDate DATETIME,
    IsRemove BIT,
    IsActive BIT
);
CREATE TABLE udv_Roles (
    RoleId UNIQUEIDENTIFIER PRIMARY KEY,
    RoleName NVARCHAR,
    LoweredRoleName NVARCHAR,
    Description NVARCHAR
);
CREATE TABLE udv_TVSchedule (
    ScheduleID INTEGER PRIMARY KEY,
    DateBroadcast DATETIME,
    Description NVARCHAR,
    IsRemove BIT,
    IsActive BIT
);
CREATE TABLE udv_Users (
    UserID UNIQUEIDENTIFIER PRIMARY KEY,
    UserName NVARCHAR,
    Password NVARCHAR,
    FirstName NVARCHAR,
    LastName NVARCHAR,
    Gender NVARCHAR,
    BirthDay NVARCHAR,
    Address NVARCHAR,
    Email NVARCHAR,
    Phone NVARCHAR,
    Mobile NVARCHAR,
    Fax NVARCHAR,
    ProvinceID INTEGER,
    CountryID INTEGER,
    PostalCode NVARCHAR,
    Company NVARCHAR,
    CompanyDescription NVARCHAR,
    EmployeesSize NVARCHAR,
    ImageUrl NVARCHAR,
    Website NVARCHAR,
    AddedDate DATETIME,
    AddedBy NVARCHAR,
    IsActive BIT,
    Visible BIT
);
CREATE TABLE udv_UsersInRoles (
    UserId UNIQUEIDENTIFIER,
    RoleId UNIQUEIDENTIFIER,
    PRIMARY KEY (UserId, RoleId)
);
CREATE TABLE udv_VideoComments (
    CommentID INTEGER PRIMARY KEY,
    UserID UNIQUEIDENTIFIER,
    VideoID INTEGER,
    Title NVARCHAR,
    Levels INTEGER,
    Comment NVARCHAR,
    DisplayOrder INTEGER,
    IsActive BIT,
    AddedDate DATETIME,
    UpdatedDate DATETIME,
    UpdatedBy NVARCHAR,
    AddedBy NVARCHAR
);
CREATE TABLE udv_Videos (
    VideoID INTEGER PRIMARY KEY,
    CateID INTEGER,
    FileURL NVARCHAR,
    FileType NVARCHAR,
    FileSize FLOAT,
    ImageUrl NVARCHAR,
    Title NVARCHAR,
    Title_en NVARCHAR,
    Description NVARCHAR,
    Description_en NVARCHAR,
    AddedDate DATETIME,
    AddedBy NVARCHAR,
    UpdatedDate DATETIME,
    UpdatedBy NVARCHAR,
    TotalViews INTEGER,
    TotalRating INTEGER,
    IsActive BIT,
    IsTop BIT,
    CommentsEnable BIT,
    ApprovedComments BIT,
    OnlyForMember BIT,
    DisplayOrder INTEGER,
    MetaDescription NVARCHAR,
    MetaKeywords NVARCHAR,
    UrlRewrite NVARCHAR
);
CREATE TABLE udv_ViecLam (
    ID INTEGER PRIMARY KEY,
    Title NVARCHAR,
    Abstract NVARCHAR,
    Description NVARCHAR,
    CarrerID INTEGER,
    Employee NVARCHAR,
    Address NVARCHAR,
    Email NVARCHAR,
    Phone NVARCHAR,
    IsRemove BIT,
    IsActive BIT,
    AddedDate DATETIME,
    ImageUrl NVARCHAR,
    ProvinceID INTEGER
);
CREATE TABLE udvaspnet_Users (
    UserId UNIQUEIDENTIFIER PRIMARY KEY,
    UserName NVARCHAR,
    LoweredUserName NVARCHAR,
    IsAnonymous BIT,
    LastActivityDate DATETIME
);
CREATE TABLE udv_PositionNewIndex (
    PostionID INTEGER PRIMARY KEY,
    Name NVARCHAR
);
CREATE TABLE udv_Photos (
    PhotoID INTEGER PRIMARY KEY,
    Title NVARCHAR,
    ArticleID INTEGER,
    StatusID INTEGER
);
CREATE TABLE udv_PhotoImages (
    ImageID INTEGER PRIMARY KEY,
    PhotoID INTEGER,
    ImageUrl NVARCHAR,
    ImageAlt NVARCHAR,
    Description NVARCHAR
);

-- The groups offered on the user forms are the groups of udv_Roles; a member is a udvaspnet_Users row.
CREATE VIEW aspnet_Roles AS SELECT RoleId, RoleName FROM udv_Roles;
CREATE VIEW aspnet_Users AS SELECT UserId, UserName FROM udvaspnet_Users;

-- The Administrator group, with every permission, and its one account (admin / admin123, the
-- password stored as AppHelper.PasswordHash makes it).
INSERT INTO udv_Roles (RoleId, RoleName, LoweredRoleName, Description)
VALUES ('11111111-1111-1111-1111-111111111111', 'Administrator', 'administrator', 'Quản trị toàn bộ trang');
INSERT INTO udv_Permissions (RoleId, WebmasterTool, Company, Category, Product, Article, Contact, Watermark, ManagerUser, SlideShow, DownloadFile, SupportOnline, Weblink, GalleryVideo, GalleryPhoto, GalleryImage, NewsLetter, Comment, Vote, Advertising, RewriteURL, Mailserver, MailClient, Calendar, MessageBoards, ChatRoom)
VALUES ('11111111-1111-1111-1111-111111111111', 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
INSERT INTO udv_Users (UserID, UserName, Password, FirstName, LastName, Email, AddedDate, IsActive, Visible)
VALUES ('22222222-2222-2222-2222-222222222222', 'admin', 'Xs2R51ksr/xlHYcId5Wb1jMIR0DQVEIm4klMjugctVG9TrFl0uKLg5uAb1rGkUTr', 'Quản trị', 'viên', 'admin@localhost', '2026-01-01 00:00:00', 1, 1);
INSERT INTO udvaspnet_Users (UserId, UserName, LoweredUserName, IsAnonymous, LastActivityDate)
VALUES ('22222222-2222-2222-2222-222222222222', 'admin', 'admin', 0, '2026-01-01 00:00:00');
INSERT INTO udv_UsersInRoles (UserId, RoleId)
VALUES ('22222222-2222-2222-2222-222222222222', '11111111-1111-1111-1111-111111111111');

-- The home page's box positions and their boxes: 1-16 on the home page, 17-21 in the footer.
-- A box shows once it is given a category and made active.
INSERT INTO udv_PositionNewIndex (PostionID, Name) VALUES
 (1, 'A1 - Tin nóng'), (2, 'A2'), (3, 'A3'), (4, 'B1'), (5, 'B2'), (6, 'C1'), (7, 'C2'), (8, 'C3'),
 (9, 'D1'), (10, 'D2'), (11, 'D3'), (12, 'D4'), (13, 'E1'), (14, 'E2'), (15, 'E3'), (16, 'F'),
 (17, 'Chân trang 1'), (18, 'Chân trang 2'), (19, 'Chân trang 3'), (20, 'Chân trang 4'), (21, 'Chân trang 5');
INSERT INTO udv_BoxNewIndex (BoxID, CateID, PositionID, IsActive, NumberArt, SortView, SortPosition, SortDateAdd, SortComment, SortTop)
SELECT PostionID, NULL, PostionID, 0, 5, 0, 0, 1, 0, 0 FROM udv_PositionNewIndex;

-- Advertisement positions; the footer shows position 6.
INSERT INTO udv_PostionAdv (PAID, NamePA, Width, Height) VALUES
 (1, 'Đầu trang', 728, 90), (2, 'Cột trái', 200, 300), (3, 'Cột phải', 300, 250),
 (4, 'Giữa trang', 468, 60), (5, 'Cuối bài viết', 468, 60), (6, 'Chân trang', 200, 100);

INSERT INTO udv_Province (ProvinceID, ProvinceName) VALUES
 (1, 'Hà Nội'), (2, 'TP Hồ Chí Minh'), (3, 'Hải Phòng'), (4, 'Đà Nẵng'), (5, 'Cần Thơ'),
 (6, 'Thừa Thiên Huế'), (7, 'Khánh Hòa'), (8, 'Quảng Ninh'), (9, 'Nghệ An'), (10, 'Đồng Nai');

INSERT INTO udv_Carrer (ID, Name, IsRemove) VALUES
 (1, 'Kinh doanh', 1), (2, 'Kế toán', 1), (3, 'Công nghệ thông tin', 1), (4, 'Giáo dục', 1),
 (5, 'Xây dựng', 1), (6, 'Y tế', 1), (7, 'Lao động phổ thông', 1);

-- Royalty ranks: an article given a rank earns its royalty.
INSERT INTO udv_RankArticles (RankID, RankName, Royalty) VALUES
 (1, 'Loại A', 300000), (2, 'Loại B', 200000), (3, 'Loại C', 100000);

-- The sections whose ids the code names: 471 classified ads, 482 photos, 210 videos, each with
-- one sub-category, which the ad, album and video pickers list.
INSERT INTO udv_Categories (CateID, Title, Description, ParentID, DisplayOrder, IsActive, Remove, PagingSize, AddedDate) VALUES
 (471, 'Rao vặt', 'Tin rao vặt', 0, 90, 1, 1, 10, '2026-01-01 00:00:00'),
 (482, 'Thư viện ảnh', 'Các bộ sưu tập ảnh', 0, 91, 1, 1, 10, '2026-01-01 00:00:00'),
 (210, 'Video', 'Video clip', 0, 92, 1, 1, 10, '2026-01-01 00:00:00'),
 (472, 'Mua bán', 'Tin mua bán', 471, 1, 1, 1, 10, '2026-01-01 00:00:00'),
 (483, 'Ảnh thời sự', 'Ảnh thời sự', 482, 1, 1, 1, 10, '2026-01-01 00:00:00'),
 (211, 'Video thời sự', 'Video thời sự', 210, 1, 1, 1, 10, '2026-01-01 00:00:00');
