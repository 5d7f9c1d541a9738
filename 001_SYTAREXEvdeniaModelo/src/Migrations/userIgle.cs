/*
 * Creates the UsuariosIglesias table, which pairs a user id string with an Iglesias row, and Down
 * removes it. Down drops the foreign key and the index before the table, undoing Up in reverse
 * order.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class userIgle : DbMigration
    {
        public override void Up()
        {
            // UserId is capped at 128 characters. IglesiaId gets an index and a non-cascading key
            // to Iglesias.
            CreateTable(
                "dbo.UsuariosIglesias",
                c => new
                    {
                        UsuariosIglesiaId = c.Int(nullable: false, identity: true),
                        UserId = c.String(nullable: false, maxLength: 128),
                        IglesiaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.UsuariosIglesiaId)
                .ForeignKey("dbo.Iglesias", t => t.IglesiaId)
                .Index(t => t.IglesiaId);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.UsuariosIglesias", "IglesiaId", "dbo.Iglesias");
            DropIndex("dbo.UsuariosIglesias", new[] { "IglesiaId" });
            DropTable("dbo.UsuariosIglesias");
        }
    }
}
