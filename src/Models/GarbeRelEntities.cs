/*
 * Sets up the Entity Framework 6 context for the site. A static constructor switches off database
 * initialization and registers a SQLite function once per process. The DbSet properties expose the
 * tables to LINQ queries, and OnModelCreating maps keys and relationships by hand. Models such as
 * RaoVatModel and RoleModel each create their own instance and build queries on its sets, which EF
 * turns into SQL against the mapped tables. EF builds the model from OnModelCreating the first
 * time a context is used, so every key and foreign key mapped here must match the real tables.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarbeRel.Models
{
    /// <summary>
    /// The site's data context, on the connection string GarbeRelEntities. The schema ships as
    /// SQL (App_Data/Schema.sql), so Entity Framework neither creates nor checks the database.
    /// Table names are the class names.
    /// </summary>
    public partial class GarbeRelEntities : DbContext
    {
        /// <summary>
        /// Runs once, before the first instance is created or any static member is used, so both
        /// settings are in place before any query runs.
        /// </summary>
        static GarbeRelEntities()
        {
            // A null initializer means EF runs no creation or migration step on first use, so a
            // mismatch between the mapping below and the tables shows up only as an SQL error when
            // a query runs.
            Database.SetInitializer<GarbeRelEntities>(null);
            // Registers UnicodeLower through the static System.Data.SQLite registry, so SQL sent
            // over SQLite connections can call it; being process-wide, it is done here once rather
            // than in every context.
            System.Data.SQLite.SQLiteFunction.RegisterFunction(typeof(UnicodeLower));
        }

        /// <summary>
        /// The name= form makes EF read the connection string named GarbeRelEntities from
        /// configuration and throw if that entry is absent, instead of choosing a database by
        /// convention.
        /// </summary>
        public GarbeRelEntities()
            : base("name=GarbeRelEntities")
        {
        }

        /// <summary>
        /// Each DbSet can be queried as a table; types configured in OnModelCreating without a set
        /// here, such as aspnet_Users, udv_Photos, udv_PhotoImages and udv_PositionNewIndex, are
        /// still in the model and are reached through navigation properties or Set&lt;T&gt;().
        /// </summary>
        public DbSet<DetailPapers> DetailPapers { get; set; }
        public DbSet<NewPaper> NewPaper { get; set; }
        public DbSet<aspnet_Roles> aspnet_Roles { get; set; }
        public DbSet<udv_Advertise> udv_Advertise { get; set; }
        public DbSet<udv_ApproveNews> udv_ApproveNews { get; set; }
        public DbSet<udv_ArticleComments> udv_ArticleComments { get; set; }
        public DbSet<udv_ArticleImages> udv_ArticleImages { get; set; }
        public DbSet<udv_Articles> udv_Articles { get; set; }
        public DbSet<udv_Author> udv_Author { get; set; }
        public DbSet<udv_BoxNewIndex> udv_BoxNewIndex { get; set; }
        public DbSet<udv_Carrer> udv_Carrer { get; set; }
        public DbSet<udv_CateChildOfCateIndex> udv_CateChildOfCateIndex { get; set; }
        public DbSet<udv_CateGalleryImage> udv_CateGalleryImage { get; set; }
        public DbSet<udv_CateGalleryImageComment> udv_CateGalleryImageComment { get; set; }
        public DbSet<udv_Categories> udv_Categories { get; set; }
        public DbSet<udv_Contact> udv_Contact { get; set; }
        public DbSet<udv_ContactAnswer> udv_ContactAnswer { get; set; }
        public DbSet<udv_Files> udv_Files { get; set; }
        public DbSet<udv_GalleryImage> udv_GalleryImage { get; set; }
        public DbSet<udv_LandPrice> udv_LandPrice { get; set; }
        public DbSet<udv_LinkOutSite> udv_LinkOutSite { get; set; }
        public DbSet<udv_MenuItem> udv_MenuItem { get; set; }
        public DbSet<udv_Permissions> udv_Permissions { get; set; }
        public DbSet<udv_PhotoComments> udv_PhotoComments { get; set; }
        public DbSet<udv_PostionAdv> udv_PostionAdv { get; set; }
        public DbSet<udv_PowerCutSchedule> udv_PowerCutSchedule { get; set; }
        public DbSet<udv_Products> udv_Products { get; set; }
        public DbSet<udv_Province> udv_Province { get; set; }
        public DbSet<udv_RankArticles> udv_RankArticles { get; set; }
        public DbSet<udv_RaoVat> udv_RaoVat { get; set; }
        public DbSet<udv_Roles> udv_Roles { get; set; }
        public DbSet<udv_TVSchedule> udv_TVSchedule { get; set; }
        public DbSet<udv_Users> udv_Users { get; set; }
        public DbSet<udv_UsersInRoles> udv_UsersInRoles { get; set; }
        public DbSet<udv_VideoComments> udv_VideoComments { get; set; }
        public DbSet<udv_Videos> udv_Videos { get; set; }
        public DbSet<udv_ViecLam> udv_ViecLam { get; set; }
        public DbSet<udvaspnet_Users> udvaspnet_Users { get; set; }

        /// <summary>
        /// EF calls this once when it first builds the model and caches the result for later
        /// contexts, so a change here takes effect only when the application restarts.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without this, EF would look for pluralized table names; removing it maps each entity
            // to a table named exactly like its class, so udv_Roles reads the table udv_Roles.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();

            modelBuilder.Entity<DetailPapers>().HasKey(d => d.DetailId);
            // HasOptional with a foreign key lets idPaper be null, so a detail row may have no
            // paper, and WithMany(p => p.DetailPapers) fills the paper's collection from the same
            // key.
            modelBuilder.Entity<DetailPapers>().HasOptional(d => d.NewPaper).WithMany(p => p.DetailPapers).HasForeignKey(d => d.idPaper);
            modelBuilder.Entity<NewPaper>().HasKey(p => p.idPaper);
            // None means the application must set RoleId before an insert; EF sends that value
            // instead of reading one generated by the database, and the same holds for every key
            // marked this way below.
            modelBuilder.Entity<aspnet_Roles>().HasKey(r => r.RoleId).Property(r => r.RoleId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            modelBuilder.Entity<aspnet_Users>().HasKey(u => u.UserId).Property(u => u.UserId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            modelBuilder.Entity<udv_Advertise>().HasKey(a => a.AdvID);
            // The foreign key column is Position, and it refers to PAID, the key that
            // udv_PostionAdv gets further down.
            modelBuilder.Entity<udv_Advertise>().HasOptional(a => a.udv_PostionAdv).WithMany(p => p.udv_Advertise).HasForeignKey(a => a.Position);
            modelBuilder.Entity<udv_ApproveNews>().HasKey(a => a.ID);
            modelBuilder.Entity<udv_ArticleComments>().HasKey(c => c.CommentID);
            modelBuilder.Entity<udv_ArticleImages>().HasKey(i => i.ImageID);
            modelBuilder.Entity<udv_Articles>().HasKey(a => a.ArticleID);
            modelBuilder.Entity<udv_Articles>().HasOptional(a => a.udv_Author).WithMany(u => u.udv_Articles).HasForeignKey(a => a.AddedBy);
            modelBuilder.Entity<udv_Author>().HasKey(a => a.AuthorID);
            modelBuilder.Entity<udv_BoxNewIndex>().HasKey(b => b.BoxID);
            // WithMany() with no argument makes the relationship one-sided: a box can reach its
            // category, but udv_Categories has no collection of boxes.
            modelBuilder.Entity<udv_BoxNewIndex>().HasOptional(b => b.udv_Categories).WithMany().HasForeignKey(b => b.CateID);
            modelBuilder.Entity<udv_BoxNewIndex>().HasOptional(b => b.udv_PositionNewIndex).WithMany(p => p.udv_BoxNewIndex).HasForeignKey(b => b.PositionID);
            modelBuilder.Entity<udv_Carrer>().HasKey(c => c.ID);
            modelBuilder.Entity<udv_CateChildOfCateIndex>().HasKey(c => c.ID);
            // These two lines are separate relationships to the same table: CateID is followed
            // through udv_Categories and CateIDChild through udv_Categories1, and each key needs
            // its own navigation property so EF knows which key a navigation follows.
            modelBuilder.Entity<udv_CateChildOfCateIndex>().HasOptional(c => c.udv_Categories).WithMany().HasForeignKey(c => c.CateID);
            modelBuilder.Entity<udv_CateChildOfCateIndex>().HasOptional(c => c.udv_Categories1).WithMany().HasForeignKey(c => c.CateIDChild);
            modelBuilder.Entity<udv_CateGalleryImage>().HasKey(g => g.GalleryID);
            modelBuilder.Entity<udv_CateGalleryImage>().HasOptional(g => g.udv_Categories).WithMany().HasForeignKey(g => g.CateID);
            modelBuilder.Entity<udv_CateGalleryImageComment>().HasKey(c => c.CommentID);
            modelBuilder.Entity<udv_CateGalleryImageComment>().HasOptional(c => c.udv_CateGalleryImage).WithMany(g => g.udv_CateGalleryImageComment).HasForeignKey(c => c.GalleryID);
            modelBuilder.Entity<udv_Categories>().HasKey(c => c.CateID);
            modelBuilder.Entity<udv_Contact>().HasKey(c => c.ContactID);
            modelBuilder.Entity<udv_ContactAnswer>().HasKey(a => a.AnswerID);
            modelBuilder.Entity<udv_Files>().HasKey(f => f.FileID);
            // The principal key aspnet_Users.UserId is a Guid, so UserID here must hold a Guid;
            // since the relationship is optional, it may be null.
            modelBuilder.Entity<udv_Files>().HasOptional(f => f.aspnet_Users).WithMany().HasForeignKey(f => f.UserID);
            modelBuilder.Entity<udv_Files>().HasOptional(f => f.udv_Categories).WithMany().HasForeignKey(f => f.CateID);
            modelBuilder.Entity<udv_GalleryImage>().HasKey(i => i.ImageID);
            modelBuilder.Entity<udv_GalleryImage>().HasOptional(i => i.udv_CateGalleryImage).WithMany(g => g.udv_GalleryImage).HasForeignKey(i => i.GalleryID);
            modelBuilder.Entity<udv_LandPrice>().HasKey(l => l.ID);
            modelBuilder.Entity<udv_LinkOutSite>().HasKey(l => l.ID);
            modelBuilder.Entity<udv_MenuItem>().HasKey(m => m.MenuId);
            modelBuilder.Entity<udv_MenuItem>().HasOptional(m => m.udv_Categories).WithMany().HasForeignKey(m => m.CateId);
            modelBuilder.Entity<udv_Permissions>().HasKey(p => p.RoleId).Property(p => p.RoleId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            modelBuilder.Entity<udv_PhotoComments>().HasKey(c => c.CommentID);
            modelBuilder.Entity<udv_PhotoComments>().HasOptional(c => c.aspnet_Users).WithMany().HasForeignKey(c => c.UserID);
            // Photo comments point at udv_Photos, which has no DbSet of its own; they are loaded
            // through udv_Photos.udv_PhotoComments.
            modelBuilder.Entity<udv_PhotoComments>().HasOptional(c => c.udv_Photos).WithMany(p => p.udv_PhotoComments).HasForeignKey(c => c.PhotoID);
            modelBuilder.Entity<udv_PhotoImages>().HasKey(i => i.ImageID);
            modelBuilder.Entity<udv_PhotoImages>().HasOptional(i => i.udv_Photos).WithMany(p => p.udv_PhotoImages).HasForeignKey(i => i.PhotoID);
            modelBuilder.Entity<udv_Photos>().HasKey(p => p.PhotoID);
            // Unlike the relationships around it, this one is required: EF treats ArticleID as
            // non-nullable, so every photo must point at one article.
            modelBuilder.Entity<udv_Photos>().HasRequired(p => p.udv_Articles).WithMany().HasForeignKey(p => p.ArticleID);
            modelBuilder.Entity<udv_PositionNewIndex>().HasKey(p => p.PostionID);
            modelBuilder.Entity<udv_PostionAdv>().HasKey(p => p.PAID);
            modelBuilder.Entity<udv_PowerCutSchedule>().HasKey(s => s.ScheduleID);
            modelBuilder.Entity<udv_Products>().HasKey(p => p.ProductID);
            modelBuilder.Entity<udv_Province>().HasKey(p => p.ProvinceID);
            modelBuilder.Entity<udv_RankArticles>().HasKey(r => r.RankID);
            modelBuilder.Entity<udv_RaoVat>().HasKey(r => r.ID);
            modelBuilder.Entity<udv_Roles>().HasKey(r => r.RoleId).Property(r => r.RoleId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            modelBuilder.Entity<udv_TVSchedule>().HasKey(s => s.ScheduleID);
            modelBuilder.Entity<udv_Users>().HasKey(u => u.UserID).Property(u => u.UserID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // This is a composite key, so a given pair of user and role can appear only once, and
            // DbSet.Find expects its values in the order UserId, RoleId.
            modelBuilder.Entity<udv_UsersInRoles>().HasKey(u => new { u.UserId, u.RoleId });
            modelBuilder.Entity<udv_VideoComments>().HasKey(c => c.CommentID);
            modelBuilder.Entity<udv_VideoComments>().HasOptional(c => c.aspnet_Users).WithMany().HasForeignKey(c => c.UserID);
            modelBuilder.Entity<udv_VideoComments>().HasOptional(c => c.udv_Videos).WithMany(v => v.udv_VideoComments).HasForeignKey(c => c.VideoID);
            modelBuilder.Entity<udv_Videos>().HasKey(v => v.VideoID);
            modelBuilder.Entity<udv_Videos>().HasOptional(v => v.udv_Categories).WithMany().HasForeignKey(v => v.CateID);
            modelBuilder.Entity<udv_ViecLam>().HasKey(v => v.ID);
            modelBuilder.Entity<udv_ViecLam>().HasOptional(v => v.udv_Carrer).WithMany(c => c.udv_ViecLam).HasForeignKey(v => v.CarrerID);
            modelBuilder.Entity<udv_ViecLam>().HasOptional(v => v.udv_Province).WithMany().HasForeignKey(v => v.ProvinceID);
            modelBuilder.Entity<udvaspnet_Users>().HasKey(u => u.UserId).Property(u => u.UserId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
        }
    }
}
