namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class horarios : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(horarios));
        
        string IMigrationMetadata.Id
        {
            get { return "201606290317069_horarios"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
