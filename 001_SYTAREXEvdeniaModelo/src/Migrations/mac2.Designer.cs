namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class mac2 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(mac2));
        
        string IMigrationMetadata.Id
        {
            get { return "201611210134055_mac2"; }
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
