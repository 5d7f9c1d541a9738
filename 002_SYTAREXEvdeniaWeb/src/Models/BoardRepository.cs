/*
 * Keeps an editable board of levels (Column) and their subjects (Task) for one programme in static
 * fields, so every instance and request works on the same board under one lock. Methods that take
 * a programme id first call Load, which replaces the board with that programme's stored levels and
 * subjects whenever the id differs from the one held; id 0 gives an empty board. The edit and
 * remove methods act on whatever board is held and match levels and subjects by their order
 * numbers. ClearCoumns empties the board and sets its id back to 0.
 */
using SYTAREX.Evdenia.Modelo.Entities;
using System.Collections.Generic;
using System.Linq;

namespace KanbanBoardWithSignalRAngularJSSol.Models
{
    /// <summary>
    /// A subject on the board. Id is the subject's order; MateriaId the stored subject, 0 when new.
    /// </summary>
    public class Task
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int ColumnId { get; set; }
        public int MateriaId { get; set; }
    }

    /// <summary>
    /// A level on the board. Id is the level's order; NivelId the stored level, 0 when new.
    /// </summary>
    public class Column
    {
        /// <summary>
        /// Tasks starts as an empty list, so a new level can take subjects without a null check.
        /// </summary>
        public Column()
        {
            Tasks = new List<Task>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public int NivelId { get; set; }
        public List<Task> Tasks { get; set; }
    }

    /// <summary>
    /// The board of the programme being created (0) or edited, kept between requests.
    /// </summary>
    public class BoardRepository
    {
        /// <summary>
        /// These fields are static, so the lock and the board are shared by every BoardRepository
        /// instance and every request.
        /// </summary>
        private static readonly object sync = new object();
        private static List<Column> columns = new List<Column>();
        /// <summary>
        /// Holds the id of the programme the board belongs to. It is 0 both for a new programme and
        /// after ClearCoumns.
        /// </summary>
        private static int boardProgramaId;

        /// <summary>
        /// After this call, a Load for a stored programme reads it fresh from the database, even if
        /// that programme was on the board before. A Load for 0 keeps the empty board.
        /// </summary>
        public static void ClearCoumns()
        {
            lock (sync)
            {
                columns = new List<Column>();
                boardProgramaId = 0;
            }
        }

        /// <summary>
        /// The programme's board; a stored programme's levels and subjects are read when the board
        /// holds another one.
        /// </summary>
        public List<Column> GetColumns(int programaId)
        {
            lock (sync)
            {
                Load(programaId);
                // Returns a new sorted list, but its Column and Task objects are the board's own,
                // so changing them changes the board.
                return columns.OrderBy(c => c.Id).ToList();
            }
        }

        public void AddNivel(int orden, string nombre, int programaId)
        {
            lock (sync)
            {
                Load(programaId);
                // An order that is 0 or already taken becomes one past the highest. For example,
                // orders 1 and 3 with a request for 3 give 4. On an empty board DefaultIfEmpty
                // supplies 0, so the result is 1.
                if (orden == 0 || columns.Any(c => c.Id == orden))
                    orden = columns.Select(c => c.Id).DefaultIfEmpty().Max() + 1;
                columns.Add(new Column { Id = orden, Name = nombre });
            }
        }

        /// <summary>
        /// Works on the held board without calling Load. Only the name is copied, and an order that
        /// matches no level is ignored.
        /// </summary>
        public void EditNivel(Column nivel)
        {
            lock (sync)
            {
                var column = columns.FirstOrDefault(c => c.Id == nivel.Id);
                if (column != null)
                    column.Name = nivel.Name;
            }
        }

        /// <summary>
        /// Removes the level together with its subjects. An order that matches no level changes
        /// nothing.
        /// </summary>
        public void RemoveNivel(int columnId)
        {
            lock (sync)
            {
                columns.RemoveAll(c => c.Id == columnId);
            }
        }

        /// <summary>
        /// The subject goes into the level whose order equals materia.ColumnId. If no such level
        /// exists, the subject is dropped and nothing changes.
        /// </summary>
        public void AddMateria(Task materia)
        {
            lock (sync)
            {
                var column = columns.FirstOrDefault(c => c.Id == materia.ColumnId);
                if (column == null)
                    return;
                // Numbering works as in AddNivel but within the one level. For example, subjects 1
                // and 2 with a request for 0 give 3.
                if (materia.Id == 0 || column.Tasks.Any(t => t.Id == materia.Id))
                    materia.Id = column.Tasks.Select(t => t.Id).DefaultIfEmpty().Max() + 1;
                // The caller's object is stored and changed in place, so afterwards it shows the
                // assigned Id and a MateriaId of 0, even if the caller had set one.
                materia.MateriaId = 0;
                column.Tasks.Add(materia);
            }
        }

        /// <summary>
        /// Finds the subject by its level order and its own order. ColumnId only locates it, so
        /// this never moves a subject to another level.
        /// </summary>
        public void EditMateria(Task materia)
        {
            lock (sync)
            {
                var task = columns.Where(c => c.Id == materia.ColumnId).SelectMany(c => c.Tasks).FirstOrDefault(t => t.Id == materia.Id);
                if (task != null)
                {
                    task.Name = materia.Name;
                    task.Description = materia.Description;
                }
            }
        }

        /// <summary>
        /// Removes the subject only from the given level. Subjects with the same order in other
        /// levels stay.
        /// </summary>
        public void RemoveMateria(int columnId, int materiaId)
        {
            lock (sync)
            {
                foreach (var column in columns.Where(c => c.Id == columnId))
                    column.Tasks.RemoveAll(t => t.Id == materiaId);
            }
        }

        /// <summary>
        /// Callers hold sync. The board reloads only when the id changes, so edits survive repeated
        /// calls with the same id but are lost once another programme is loaded.
        /// </summary>
        private static void Load(int programaId)
        {
            if (programaId == boardProgramaId)
                return;
            boardProgramaId = programaId;
            columns = new List<Column>();
            // A new programme (0) starts with an empty board and no database read.
            if (programaId == 0)
                return;
            using (var db = new EvdeNiaDlloEntities())
            {
                // Include fetches each level's Materias in the same query, so the inner projection
                // reads them from memory.
                foreach (var nivel in db.Niveles.Include("Materias").Where(n => n.ProgramaId == programaId).OrderBy(n => n.Orden).ToList())
                {
                    // Stored orders become the board ids, and each subject's ColumnId is its
                    // level's order, which is how AddMateria, EditMateria and RemoveMateria find
                    // it.
                    columns.Add(new Column
                    {
                        Id = nivel.Orden,
                        Name = nivel.Nombre,
                        NivelId = nivel.NivelId,
                        Tasks = nivel.Materias.OrderBy(m => m.Orden).Select(m => new Task
                        {
                            Id = m.Orden,
                            Name = m.Nombre,
                            Description = m.Descripcion,
                            ColumnId = nivel.Orden,
                            MateriaId = m.MateriaId
                        }).ToList()
                    });
                }
            }
        }
    }
}
