namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class campos : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(campos));
        
        string IMigrationMetadata.Id
        {
            get { return "201510030517336_campos"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            AddColumn("dbo.Seguimientos", "FechaEstimada", c => c.DateTime(nullable: false));
            AddColumn("dbo.SeguimientosPersonas", "FechaSeguimiento", c => c.DateTime(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.SeguimientosPersonas", "FechaSeguimiento");
            DropColumn("dbo.Seguimientos", "FechaEstimada");
        }
    }
}
