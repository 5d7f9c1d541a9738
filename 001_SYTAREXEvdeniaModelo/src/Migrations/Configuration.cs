/*
 * Configures migrations for EvdeNiaDlloEntities: automatic migrations are off, so schema changes
 * come only from migration classes, and Seed adds no data.
 */
using SYTAREX.Evdenia.Modelo.Entities;
using System.Data.Entity.Migrations;

namespace SYTAREX.Evdenia.Modelo.Migrations
{
    internal sealed class Configuration : DbMigrationsConfiguration<EvdeNiaDlloEntities>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
        }

        protected override void Seed(EvdeNiaDlloEntities context)
        {
        }
    }
}
