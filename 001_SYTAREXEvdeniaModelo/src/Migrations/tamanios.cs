/*
 * Widens two required text columns of dbo.ConceptosFinanzas: CodigoConcepto grows from 5 to 50
 * characters and NombreConcepto from 10 to 100. Down shrinks both back.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class tamanios : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.ConceptosFinanzas", "CodigoConcepto", c => c.String(nullable: false, maxLength: 50));
            AlterColumn("dbo.ConceptosFinanzas", "NombreConcepto", c => c.String(nullable: false, maxLength: 100));
        }
        
        public override void Down()
        {
            // Shrinking fails if any stored value is longer than 10 or 5 characters.
            AlterColumn("dbo.ConceptosFinanzas", "NombreConcepto", c => c.String(nullable: false, maxLength: 10));
            AlterColumn("dbo.ConceptosFinanzas", "CodigoConcepto", c => c.String(nullable: false, maxLength: 5));
        }
    }
}
