namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class iglesia : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(iglesia));
        
        string IMigrationMetadata.Id
        {
            get { return "201605180347116_iglesia"; }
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
