namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class liderazgo : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(liderazgo));
        
        string IMigrationMetadata.Id
        {
            get { return "201601231435189_liderazgo"; }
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
