/*
 * Tests the student lookups of StudentFinder and MunicipioSISOService against the IdentAluno
 * table. Each test seeds that shared table through Bd itself, so the tests do not depend on the
 * order they run in.
 */
using System.Collections.Generic;
using System.Linq;
using AlvaBex.CentralCandidaturas;
using AlvaBex.CentralMatriculas;
using Xunit;

namespace AlvaBex.Tests
{
    public class StudentFinderTests
    {
        /// <summary>
        /// Empties the database and then inserts four students: one with a plain NIF, one with a
        /// long document number, one with a null NIF, and one with NIF 0.
        /// </summary>
        private static void Semear()
        {
            Bd.Limpar();
            Bd.Executar("insert into IdentAluno values (1, 101, 111, '11111111'), (2, 102, 222, '22222222ZZ3'), (3, 103, null, '33333333 0ZY4'), (4, 104, 0, '44444444')");
        }

        [Fact]
        public void EncontraPeloNIFPeloDocumentoEPelosOitoPrimeirosCaracteres()
        {
            Semear();
            var procura = new List<StudentFinder.NIFeBi>
            {
                new StudentFinder.NIFeBi { NIF = 111 },
                new StudentFinder.NIFeBi { BI = "22222222ZZ3" },
                new StudentFinder.NIFeBi { BI = "33333333XXXX" }
            };

            var encontrados = StudentFinder.TryToLoadIdsAlunos(procura).Select(x => (x.NIF, x.BI, x.IdAluno, x.Processo));

            // Order matters here. The single BI search for "22222222ZZ3" gives two results, an
            // exact match and a match on its first eight characters. "33333333XXXX" is found only
            // by its first eight characters.
            Assert.Equal(new[] { (111, (string)null, 1, 101), (0, "22222222ZZ3", 2, 102), (0, "22222222", 2, 102), (0, "33333333", 3, 103) }, encontrados);
            // An entry with no NIF and no BI finds nothing, even though row 4 is stored with NIF
            // 0.
            Assert.Empty(StudentFinder.TryToLoadIdsAlunos(new List<StudentFinder.NIFeBi> { new StudentFinder.NIFeBi() }));
        }

        [Fact]
        public void TryToLoadAlunoPeloDocumentoOuPeloNIF()
        {
            Semear();

            Assert.Equal(2, MunicipioSISOService.TryToLoadAluno("", "22222222ZZ3"));
            // An unknown NIF still falls back to the document, which matches row 3 by its first
            // eight characters.
            Assert.Equal(3, MunicipioSISOService.TryToLoadAluno("999", "33333333ZZ99"));
            Assert.Equal(1, MunicipioSISOService.TryToLoadAluno("111", "00000000"));
            // A NIF of "0" does not find row 4, and a failed lookup returns 0.
            Assert.Equal((0, 0), (MunicipioSISOService.TryToLoadAluno("999", "00000000"), MunicipioSISOService.TryToLoadAluno("0", "00000000")));
            // An unknown student id gives process number 0.
            Assert.Equal((102, 0), (MunicipioSISOService.RetornaNrProcesso(2), MunicipioSISOService.RetornaNrProcesso(9)));
        }
    }
}
