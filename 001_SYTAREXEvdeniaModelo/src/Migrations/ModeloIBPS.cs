/*
 * Defines an Entity Framework 6 code-based migration. Up builds thirteen tables for areas,
 * subjects, levels, programs, coordinators, students, groups, periods, tutors, enrollments and
 * grades, and Down removes them again. Up chains each CreateTable with its primary key, its
 * foreign keys and one index per foreign key column. Coordinadores, Estudiantes and Tutores
 * reference dbo.Personas, which neither method creates or drops, so that table has to exist before
 * Up runs. Down undoes the work in three passes: constraints, then indexes, then tables.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ModeloIBPS : DbMigration
    {
        /// <summary>
        /// Every primary key is an int identity column, so the database assigns its values and
        /// inserts must not supply them. Each Codigo column is required and limited to 100
        /// characters. A String() call with neither maxLength nor nullable: false, such as
        /// Areas.Nombre, gives a column with no length limit that accepts null.
        /// </summary>
        public override void Up()
        {
            // Areas has no foreign keys of its own; Materias depends on it through AreaId.
            CreateTable(
                "dbo.Areas",
                c => new
                    {
                        AreaId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(nullable: false, maxLength: 100),
                        Nombre = c.String(),
                    })
                .PrimaryKey(t => t.AreaId);
            
            // Materias ties each subject to one level and one area, and both columns are non-null,
            // so a subject row cannot be stored without both. The two Index calls give each
            // foreign key column its own index, which Down later drops by the same column name.
            CreateTable(
                "dbo.Materias",
                c => new
                    {
                        MateriaId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(nullable: false, maxLength: 100),
                        NivelId = c.Int(nullable: false),
                        AreaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.MateriaId)
                .ForeignKey("dbo.Niveles", t => t.NivelId)
                .ForeignKey("dbo.Areas", t => t.AreaId)
                .Index(t => t.NivelId)
                .Index(t => t.AreaId);
            
            // Niveles sits under Programas, which gives the chain Materias to Niveles to Programas
            // to Coordinadores to Personas.
            CreateTable(
                "dbo.Niveles",
                c => new
                    {
                        NivelId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(nullable: false, maxLength: 100),
                        ProgramaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.NivelId)
                .ForeignKey("dbo.Programas", t => t.ProgramaId)
                .Index(t => t.ProgramaId);
            
            // Each program must carry one non-null coordinator id, so a coordinator row has to
            // exist before its program can be inserted.
            CreateTable(
                "dbo.Programas",
                c => new
                    {
                        ProgramaId = c.Int(nullable: false, identity: true),
                        Codigo = c.String(nullable: false, maxLength: 100),
                        CoordinadorId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ProgramaId)
                .ForeignKey("dbo.Coordinadores", t => t.CoordinadorId)
                .Index(t => t.CoordinadorId);
            
            // Coordinadores, like Estudiantes and Tutores below, holds only its own identity key
            // and a required PersonaId pointing at dbo.Personas.
            CreateTable(
                "dbo.Coordinadores",
                c => new
                    {
                        CoordinadorId = c.Int(nullable: false, identity: true),
                        PersonaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.CoordinadorId)
                .ForeignKey("dbo.Personas", t => t.PersonaId)
                .Index(t => t.PersonaId);
            
            // Student rows are what Matriculas.EstudianteId points at.
            CreateTable(
                "dbo.Estudiantes",
                c => new
                    {
                        EstudianteId = c.Int(nullable: false, identity: true),
                        PersonaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.EstudianteId)
                .ForeignKey("dbo.Personas", t => t.PersonaId)
                .Index(t => t.PersonaId);
            
            // Grupoes joins a subject, a period and a tutor, all required. Numero is a plain int
            // with no unique index, so the schema itself lets two groups of the same subject and
            // period share a number.
            CreateTable(
                "dbo.Grupoes",
                c => new
                    {
                        GrupoId = c.Int(nullable: false, identity: true),
                        MateriaId = c.Int(nullable: false),
                        PeriodoId = c.Int(nullable: false),
                        TutorId = c.Int(nullable: false),
                        Numero = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.GrupoId)
                .ForeignKey("dbo.Materias", t => t.MateriaId)
                .ForeignKey("dbo.Periodos", t => t.PeriodoId)
                .ForeignKey("dbo.Tutores", t => t.TutorId)
                .Index(t => t.MateriaId)
                .Index(t => t.PeriodoId)
                .Index(t => t.TutorId);
            
            // Both dates are required, and the schema puts no check on their order, so any rule
            // that FechaFinal follows FechaInicio must be kept by the code that writes them.
            CreateTable(
                "dbo.Periodos",
                c => new
                    {
                        PeriodoId = c.Int(nullable: false, identity: true),
                        Nombre = c.String(nullable: false, maxLength: 100),
                        FechaInicio = c.DateTime(nullable: false),
                        FechaFinal = c.DateTime(nullable: false),
                        ProgramaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.PeriodoId)
                .ForeignKey("dbo.Programas", t => t.ProgramaId)
                .Index(t => t.ProgramaId);
            
            // Tutor rows are what Grupoes.TutorId points at.
            CreateTable(
                "dbo.Tutores",
                c => new
                    {
                        TutorId = c.Int(nullable: false, identity: true),
                        PersonaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TutorId)
                .ForeignKey("dbo.Personas", t => t.PersonaId)
                .Index(t => t.PersonaId);
            
            // GruposMatriculas links a group to an enrollment. Its key column is named
            // MateriasMatriculaId, and Notas.GruposMatriculaId references that key.
            CreateTable(
                "dbo.GruposMatriculas",
                c => new
                    {
                        MateriasMatriculaId = c.Int(nullable: false, identity: true),
                        GrupoId = c.Int(nullable: false),
                        MatriculaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.MateriasMatriculaId)
                .ForeignKey("dbo.Grupoes", t => t.GrupoId)
                .ForeignKey("dbo.Matriculas", t => t.MatriculaId)
                .Index(t => t.MatriculaId)
                .Index(t => t.GrupoId);
            
            // Only EstudianteId and ProgramaId get foreign keys and indexes here. NivelId and
            // PreciosId are required ints with no constraint, so the database accepts any value
            // for them. FechaCancelacion is non-nullable, so every enrollment row must carry a
            // value for it.
            CreateTable(
                "dbo.Matriculas",
                c => new
                    {
                        MatriculaId = c.Int(nullable: false, identity: true),
                        EstudianteId = c.Int(nullable: false),
                        ProgramaId = c.Int(nullable: false),
                        NivelId = c.Int(nullable: false),
                        FechaMatricula = c.DateTime(nullable: false),
                        PreciosId = c.Int(nullable: false),
                        FechaCancelacion = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.MatriculaId)
                .ForeignKey("dbo.Estudiantes", t => t.EstudianteId)
                .ForeignKey("dbo.Programas", t => t.ProgramaId)
                .Index(t => t.EstudianteId)
                .Index(t => t.ProgramaId);
            
            // Each grade row belongs to one group enrollment. TipoNota and Nota are both stored as
            // double.
            CreateTable(
                "dbo.Notas",
                c => new
                    {
                        NotaId = c.Int(nullable: false, identity: true),
                        GruposMatriculaId = c.Int(nullable: false),
                        TipoNota = c.Double(nullable: false),
                        Nota = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.NotaId)
                .ForeignKey("dbo.GruposMatriculas", t => t.GruposMatriculaId)
                .Index(t => t.GruposMatriculaId);
            
            // NotasCursoes keys grades by subject and period rather than by enrollment, and its
            // TipoNota and Nota are doubles as in Notas.
            CreateTable(
                "dbo.NotasCursoes",
                c => new
                    {
                        NotasCursoId = c.Int(nullable: false, identity: true),
                        PeriodoId = c.Int(nullable: false),
                        MateriaId = c.Int(nullable: false),
                        TipoNota = c.Double(nullable: false),
                        Nota = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.NotasCursoId)
                .ForeignKey("dbo.Materias", t => t.MateriaId)
                .ForeignKey("dbo.Periodos", t => t.PeriodoId)
                .Index(t => t.PeriodoId)
                .Index(t => t.MateriaId);
            
        }
        
        /// <summary>
        /// Down reverses Up. All constraints go first so that no table is still referenced when it
        /// is dropped.
        /// </summary>
        public override void Down()
        {
            // The database refuses to drop a table that another table's foreign key still
            // references. Every constraint that Up added is therefore removed before any
            // DropTable, and their order among themselves does not matter.
            DropForeignKey("dbo.NotasCursoes", "PeriodoId", "dbo.Periodos");
            DropForeignKey("dbo.NotasCursoes", "MateriaId", "dbo.Materias");
            DropForeignKey("dbo.Notas", "GruposMatriculaId", "dbo.GruposMatriculas");
            DropForeignKey("dbo.GruposMatriculas", "MatriculaId", "dbo.Matriculas");
            DropForeignKey("dbo.Matriculas", "ProgramaId", "dbo.Programas");
            DropForeignKey("dbo.Matriculas", "EstudianteId", "dbo.Estudiantes");
            DropForeignKey("dbo.GruposMatriculas", "GrupoId", "dbo.Grupoes");
            DropForeignKey("dbo.Grupoes", "TutorId", "dbo.Tutores");
            DropForeignKey("dbo.Tutores", "PersonaId", "dbo.Personas");
            DropForeignKey("dbo.Grupoes", "PeriodoId", "dbo.Periodos");
            DropForeignKey("dbo.Periodos", "ProgramaId", "dbo.Programas");
            DropForeignKey("dbo.Grupoes", "MateriaId", "dbo.Materias");
            DropForeignKey("dbo.Estudiantes", "PersonaId", "dbo.Personas");
            DropForeignKey("dbo.Materias", "AreaId", "dbo.Areas");
            DropForeignKey("dbo.Materias", "NivelId", "dbo.Niveles");
            DropForeignKey("dbo.Niveles", "ProgramaId", "dbo.Programas");
            DropForeignKey("dbo.Programas", "CoordinadorId", "dbo.Coordinadores");
            DropForeignKey("dbo.Coordinadores", "PersonaId", "dbo.Personas");
            // Each index is named by its table and a one-element column array, which matches the
            // single-column indexes that Up created.
            DropIndex("dbo.NotasCursoes", new[] { "MateriaId" });
            DropIndex("dbo.NotasCursoes", new[] { "PeriodoId" });
            DropIndex("dbo.Notas", new[] { "GruposMatriculaId" });
            DropIndex("dbo.Matriculas", new[] { "ProgramaId" });
            DropIndex("dbo.Matriculas", new[] { "EstudianteId" });
            DropIndex("dbo.GruposMatriculas", new[] { "GrupoId" });
            DropIndex("dbo.GruposMatriculas", new[] { "MatriculaId" });
            DropIndex("dbo.Tutores", new[] { "PersonaId" });
            DropIndex("dbo.Periodos", new[] { "ProgramaId" });
            DropIndex("dbo.Grupoes", new[] { "TutorId" });
            DropIndex("dbo.Grupoes", new[] { "PeriodoId" });
            DropIndex("dbo.Grupoes", new[] { "MateriaId" });
            DropIndex("dbo.Estudiantes", new[] { "PersonaId" });
            DropIndex("dbo.Coordinadores", new[] { "PersonaId" });
            DropIndex("dbo.Programas", new[] { "CoordinadorId" });
            DropIndex("dbo.Niveles", new[] { "ProgramaId" });
            DropIndex("dbo.Materias", new[] { "AreaId" });
            DropIndex("dbo.Materias", new[] { "NivelId" });
            // With every constraint gone, the tables can be dropped in any order; dbo.Personas is
            // left in place because Up never created it.
            DropTable("dbo.NotasCursoes");
            DropTable("dbo.Notas");
            DropTable("dbo.Matriculas");
            DropTable("dbo.GruposMatriculas");
            DropTable("dbo.Tutores");
            DropTable("dbo.Periodos");
            DropTable("dbo.Grupoes");
            DropTable("dbo.Estudiantes");
            DropTable("dbo.Coordinadores");
            DropTable("dbo.Programas");
            DropTable("dbo.Niveles");
            DropTable("dbo.Materias");
            DropTable("dbo.Areas");
        }
    }
}
