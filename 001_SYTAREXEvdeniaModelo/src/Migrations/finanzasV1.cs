/*
 * Empty schema step: Up and Down change no tables when applied or reverted.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class finanzasV1 : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
