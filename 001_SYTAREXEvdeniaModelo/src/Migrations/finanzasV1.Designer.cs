namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class finanzasV1 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(finanzasV1));
        
        string IMigrationMetadata.Id
        {
            get { return "201603060001361_finanzasV1"; }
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
