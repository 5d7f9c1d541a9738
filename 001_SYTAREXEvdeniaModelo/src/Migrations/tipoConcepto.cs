/*
 * Changes dbo.ConceptosFinanzas.TipoConcepto from a required boolean to a required string of
 * default length. Down reverses the change.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class tipoConcepto : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.ConceptosFinanzas", "TipoConcepto", c => c.String(nullable: false));
        }
        
        public override void Down()
        {
            // Going back needs every stored value to convert to bit.
            AlterColumn("dbo.ConceptosFinanzas", "TipoConcepto", c => c.Boolean(nullable: false));
        }
    }
}
