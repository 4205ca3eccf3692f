/*
 * Provides static data access for applications. Candidatura objects are saved, deleted and read
 * through short-lived sessions from DB.GetSession, while school, student and enrolment data come
 * from the InovarDal query builders. Every method opens and disposes its own session, so composite
 * methods such as GetCandidaturasEmDuplicadoPorNIF and the clean-up routines open one for each
 * call they make. Most reports load the filtered candidaturas into memory and group them with
 * lookups keyed by NIF, student key or curricular year code. Helpers at the end map year codes to
 * courses, classify a school's origin against a municipality and resolve student keys from
 * document numbers.
 */
using System.Collections.Generic;
using System.Linq;
using InovarDal.DALENSINOBASICO;
using SisoDb.Linq;
using InovarDal.DALMISI;
using System.Data;
using InovarDal.DALIDENT;
using System.Collections;
using InovarMais.Core.Extensions;
using InovarMais.Core.Extensions.Collections;
using System;
using InovarMais;



namespace AlvaBex.CentralCandidaturas
{
    public class MunicipioSISOService
    {

        #region METODOS SISO

        #region METODOS SISO
        /// <summary>
        /// Chooses insert or update from isNew and stamps timestamps before writing. The same
        /// instance passed in is returned. An insert sets both CreatedOn and UpdatedOn to now. An
        /// update always refreshes UpdatedOn and fills CreatedOn only when it still holds
        /// DateTime.MinValue.
        /// </summary>
        public static Candidatura Save(Candidatura candidatura)
        {
            using (var session = DB.GetSession())
            {
                if (candidatura.isNew())
                {
                    candidatura.CreatedOn = DateTime.Now;
                    candidatura.UpdatedOn = DateTime.Now;
                    session.Insert<Candidatura>(candidatura);
                    return candidatura;
                }
                else
                {
                    //caso haja importações do portal a criar registos o processo de renovações falha no datetime do candidatura.CreatedOn
                     if (candidatura.CreatedOn == DateTime.MinValue)
                        candidatura.CreatedOn = DateTime.Now;
                    candidatura.UpdatedOn = DateTime.Now;
                    session.Update<Candidatura>(candidatura);
                    return candidatura;
                }
            }
        }
        /// <summary>
        /// Deletion uses only Id; no other field of candidatura is read.
        /// </summary>
        public static void Delete(Candidatura candidatura)
        {
            using (var session = DB.GetSession())
            {
                session.DeleteById<Candidatura>(candidatura.Id);
            }
        }
        /// <summary>
        /// Filters on the school year and on CodAno, the highest Ano among the candidatura's lines.
        /// </summary>
        public static List<Candidatura> GetRegistos(int anoletivo, int codAno)
        {
            using (var session = DB.GetSession())
            {
                return session.Query<Candidatura>()
                              .Where(c => c.AnoLetivo == anoletivo && c.CodAno == codAno)
                              .ToList().ToList();
            }
        }
        /// <summary>
        /// All of the year's records, across every curricular year.
        /// </summary>
        public static List<Candidatura> GetRegistos(int anoLetivo)
        {
            using (var session = DB.GetSession())
            {
                return session.Query<Candidatura>()
                              .Where(c => c.AnoLetivo == anoLetivo)
                              .ToList().ToList();
            }
        }
        /// <summary>
        /// Returns each PKAluno that has more than one candidatura in the school year. Keys of 0 or
        /// below are left out, so unlinked applications are not reported together. Example: records
        /// with keys 7, 7 and 9 give [7].
        /// </summary>
        public static List<int> GetAlunosComCandidaturasEmDuplicado(int anoLetivo)
        {
            using (var session = DB.GetSession())
            {
                List<Candidatura> registos = session.Query<Candidatura>()
                                            .Where(c => c.AnoLetivo == anoLetivo && c.PKAluno > 0)
                                            .ToList().ToList();

                ILookup<int, Candidatura> lkRegistos = registos.ToLookup(x => x.PKAluno, x => x);

                return lkRegistos.Where(c => c.Count() > 1).Select(c => c.Key).ToList();
            }
        }
        /// <summary>
        /// Same grouping on numeroDeIdentificacao. Records with "" or "0" are filtered out first,
        /// so applications without a number are not counted as one repeated NIF.
        /// </summary>
        public static List<string> GetAlunosComCandidaturasEmDuplicadoNIF(int anoLetivo)
        {
            using (var session = DB.GetSession())
            {
                List<Candidatura> registos = session.Query<Candidatura>()
                                            .Where(c => c.AnoLetivo == anoLetivo && c.numeroDeIdentificacao != "" && c.numeroDeIdentificacao != "0")
                                            .ToList().ToList();

                ILookup<string, Candidatura> lkRegistos = registos.ToLookup(x => x.numeroDeIdentificacao, x => x);

                return lkRegistos.Where(c => c.Count() > 1).Select(c => c.Key).ToList();
            }
        }
        /// <summary>
        /// Reports candidaturas that share a NIF, the same NomeAluno and the same CodAno. For each
        /// repeated NIF the records are grouped by name and checked year by year, and a name group
        /// with two or more records in one year contributes those records. Example: NIF X with A in
        /// year 5, A in year 5 and B in year 5 yields both A records but not B. A record belongs to
        /// one year only, so none is added twice.
        /// </summary>
        public static List<Candidatura> GetCandidaturasEmDuplicadoPorAno(int anoLetivo)
        {
            using (var session = DB.GetSession())
            {
                List<Candidatura> registos = session.Query<Candidatura>()
                                            .Where(c => c.AnoLetivo == anoLetivo && c.numeroDeIdentificacao != "" && c.numeroDeIdentificacao != "0")
                                            .ToList().ToList();

                //  Agrupa os registos pelo NIF e quantifica se o NIF tem mais de uma candidatura
                ILookup<string, Candidatura> lkRegistos = registos.ToLookup(x => x.numeroDeIdentificacao, x => x);

                List<string> dup = lkRegistos.Where(c => c.Count() > 1).Select(c => c.Key).ToList();
                dup.Remove("");
                dup.Remove("0");

                List<Candidatura> lCandidaturas = new List<Candidatura>();

                // Para cada nif que está em duplicado verifica se no mesmo anocurricular existe duplicação de aluno (nome igual)
                foreach (string nif in dup) 
                {
                    // Indexing the lookup with a key from dup always finds at least two records.
                    IEnumerable<Candidatura> eCandidaturas = lkRegistos[nif];

                    List<int> lAno = eCandidaturas.Select(x => x.CodAno).Distinct().ToList();       //  obtém todos os anos curriculares referentes a este nif
                    var lAlunos = lkRegistos[nif].GroupBy(n => n.NomeAluno);        //  obtém e agrupa todos os alunos com o mesmo nif

                    foreach (int ano in lAno)//  percorre cada um dos anos curriculares e verifica se existe duplicidade
                    {
                        // Captures the current ano, so the filter selects only that year's records
                        // from each name group.
                        Func<Candidatura, bool> existeDuplicidade = x => x.CodAno == ano;

                        foreach (IGrouping<string, Candidatura> item in lAlunos)
                        {
                            if (item.Where(existeDuplicidade).ToList().Count > 1)
                                lCandidaturas.AddRange(item.Where(existeDuplicidade));
                        }
                    }
                }
                return lCandidaturas;
            }
        }



        /// <summary>
        /// (R5393) 2do. Livro - obtém candidaturas duplicadas por ano curricular. Se houver mais do que um aluno com o mesmo nif mas no mesmo ano letivo é necessário acrescentar NIF + " - " + nomeAluno dentro da grelha - 
        /// À medida que selecionam o ano curricular vai fazendo esta verificação
        /// </summary>
        /// <param name="anoLetivo"></param>
        /// <returns></returns>
        public static List<Candidatura> GetCandidaturasEmDuplicadoPorAno(int anoLetivo, int anoCurricular)
        {
            using (var session = DB.GetSession())
            {
                // The query already fixes CodAno, so every record below shares one year and lAno
                // always holds a single value.
                List<Candidatura> registos = session.Query<Candidatura>()
                                            .Where(c => c.AnoLetivo == anoLetivo && c.CodAno == anoCurricular && c.numeroDeIdentificacao != "" && c.numeroDeIdentificacao != "0")
                                            .ToList().ToList();

                //  Agrupa os registos pelo NIF e quantifica se o NIF tem mais de uma candidatura
                ILookup<string, Candidatura> lkRegistos = registos.ToLookup(x => x.numeroDeIdentificacao, x => x);

                List<string> dup = lkRegistos.Where(c => c.Count() > 1).Select(c => c.Key).ToList();

                List<Candidatura> lCandidaturas = new List<Candidatura>();

                // Para cada nif que está em duplicado verifica se no mesmo anocurricular existe duplicação de aluno (nome igual)
                foreach (string nif in dup) 
                {
                    IEnumerable<Candidatura> eCandidaturas = lkRegistos[nif];

                    List<int> lAno = eCandidaturas.Select(x => x.CodAno).Distinct().ToList();       //  obtém todos os anos curriculares referentes a este nif
                    var lAlunos = lkRegistos[nif].GroupBy(n => n.NomeAluno);        //  obtém e agrupa todos os alunos com o mesmo nif

                    foreach (int ano in lAno)//  percorre cada um dos anos curriculares e verifica se existe duplicidade
                    {
                        Func<Candidatura, bool> existeDuplicidade = x => x.CodAno == ano;

                        foreach (IGrouping<string, Candidatura> item in lAlunos)
                        {
                            // Adds the whole name group instead of the year-filtered part. Both
                            // are the same set here, because every record shares the requested
                            // year, so the result matches the general overload restricted to
                            // anoCurricular.
                            if (item.Where(existeDuplicidade).ToList().Count > 1)
                                lCandidaturas.AddRange(item.ToList());
                        }
                    }
                }
                return lCandidaturas;
            }
        }
        /// <summary>
        /// Valida registos que estão na lista de duplicados, mas verifica apenas os registos que são candidaturas ESCOLARES e apenas diferentes anos onde o Nif é igual, mas o Nome é diferente.
        /// </summary>  
        public static List<Candidatura> GetCandidaturasEmDuplicadoDiferentesAnos(int anoLetivo)
        {
            // Selects name groups within a repeated NIF whose records span two or more curricular
            // years, and adds every record of such a group. Example: NIF X with A in year 5, A in
            // year 9 and B in year 5 yields both A records. A group whose records all sit in one
            // year is skipped, as are NIFs whose names each appear once.
            using (var session = DB.GetSession())
            {
                List<Candidatura> registos = session.Query<Candidatura>()
                                            .Where(c => c.AnoLetivo == anoLetivo && c.numeroDeIdentificacao != "" && c.numeroDeIdentificacao != "0")
                                            .ToList().ToList();


                //  Agrupa os registos pelo NIF e quantifica se o NIF tem mais de uma candidatura
                ILookup<string, Candidatura> lkRegistos = registos.ToLookup(x => x.numeroDeIdentificacao, x => x);

                List<string> dup = lkRegistos.Where(c => c.Count() > 1).Select(c => c.Key).ToList();

                List<Candidatura> lCandidaturas = new List<Candidatura>();

                //  Percorre cada nif da lista em duplicado
                foreach (string nif in dup)
                {
                    //  Obtém as candidaturas que têm o  mesmo nif e agrupa-as pelo nome
                    IEnumerable<IGrouping<string, Candidatura>> CandidaturasGroupPorNome = lkRegistos[nif].GroupBy(n => n.NomeAluno);


                    //  Percorre os registos onde o nif é igual e o nome é diferente.
                    //  Verifica se são candidaturas diferentes e não são apenas diferenças dentro da mesma candidatura
                    foreach (IGrouping<string, Candidatura> CandidaturasPorNome in CandidaturasGroupPorNome)
                        if (CandidaturasPorNome.Select(x => x.CodAno).Distinct().ToList().Count > 1)
                                lCandidaturas.AddRange(CandidaturasPorNome.ToList());  
                }
                return lCandidaturas;
            }
        }

        /// <summary>
        /// Returns every candidatura of each NIF that appears more than once in the year, grouped
        /// in the order the NIFs are listed. It opens one session for the NIF list and one more for
        /// each NIF.
        /// </summary>
        public static List<Candidatura> GetCandidaturasEmDuplicadoPorNIF(int anoLetivo)
        {
            // Obtem todos os NIF em duplicado            
            List<string> nifs = GetAlunosComCandidaturasEmDuplicadoNIF(anoLetivo);

            // obtém todas as candidaturas que têm os NIFs passados
            List<Candidatura> lCandidaturas = new List<Candidatura>();
            nifs.ForEach(x => lCandidaturas.AddRange(GetCandidaturasPorNif(x, anoLetivo)));

            return lCandidaturas;
        }

        #endregion

        /// <summary>
        /// All of the student's candidaturas in the year, whatever their curricular year.
        /// </summary>
        public static List<Candidatura> GetRegistosAlunos(int anoLetivo, int pkAluno)
        {
            using (var session = DB.GetSession())
            {
                return session.Query<Candidatura>()
                              .Where(c => c.AnoLetivo == anoLetivo && c.PKAluno == pkAluno)
                              .ToList().ToList();
            }
        }
        /// <summary>
        /// Loads the matching records and counts them in memory; ano is compared with the derived
        /// CodAno.
        /// </summary>
        public static int GetTotalCandidaturas(int anoLetivo, int ano)
        {
            using (var session = DB.GetSession())
            {
                return session.Query<Candidatura>()
                                          .Where(c => c.AnoLetivo == anoLetivo && c.CodAno == ano)
                                          .ToList().Count;
            }
        }

        /// <summary>
        /// Seleciona candidatura por ID
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static Candidatura GetCandidaturaPorID(int ID)
        {
            // Null when no record has this Id.
            using (var session = DB.GetSession())
            {
                return session.Query<Candidatura>()
                              .Where(c => c.Id == ID)
                              .FirstOrDefault();
            }
        }


        /// <summary>
        /// Seleciona candidatura sem a chave do aluno
        /// </summary>
        /// <param name="anoLetivo">Flitrar candidaturas por ano</param>
        /// <returns></returns>
        public static List<Candidatura> GetCandidaturaSemPK(int anoLetivo)
        {
            // PKAluno 0 marks a candidatura not yet linked to a student record; negative keys are
            // not matched.
            using (var session = DB.GetSession())
            {
                return session.Query<Candidatura>()
                              .Where(c => c.AnoLetivo == anoLetivo && c.PKAluno == 0)
                              .ToList().ToList();
            }
        }
        /// <summary>
        /// Exact match on numeroDeIdentificacao, so passing "" or "0" returns the applications
        /// stored without a number.
        /// </summary>
        public static List<Candidatura> GetCandidaturasPorNif(string nif, int anoLetivo)
        {
            using (var session = DB.GetSession())
            {
                return session.Query<Candidatura>()
                              .Where(c => c.AnoLetivo == anoLetivo && c.numeroDeIdentificacao == nif)
                              .ToList().ToList();
            }
        }
        public static List<Candidatura> GetCandidaturaPorProcesso(int processo, int anoLetivo)
        {
            using (var session = DB.GetSession())
            {
                return session.Query<Candidatura>()
                              .Where(c => c.AnoLetivo == anoLetivo && c.Processo == processo)
                              .ToList().ToList();
            }
        }        
        public static List<Candidatura> GetCandidaturasPorCodigoInterno(string codigoInterno, int anoLetivo)
        {
            using (var session = DB.GetSession())
            {
                // Exact match on CodigoInterno, whose constructor default is "".
                return session.Query<Candidatura>()
                              .Where(c => c.AnoLetivo == anoLetivo && c.CodigoInterno == codigoInterno)
                              .ToList().ToList();
            }
        }
        public static List<Candidatura> GetCandidaturasPorCodigoInterno(string codigoInterno, int anoLetivo, int anoCurricular)
        {
            using (var session = DB.GetSession())
            {
                return session.Query<Candidatura>()
                              .Where(c => c.AnoLetivo == anoLetivo && c.CodigoInterno == codigoInterno && c.CodAno == anoCurricular)
                              .ToList().ToList();
            }
        }
        /// <summary>
        /// When several records match, only the first one the query yields is returned; the list
        /// overload below returns them all.
        /// </summary>
        public static Candidatura GetCandidaturaPorNif(string nif, int anoLetivo, int AnoCurricular)
        {
            using (var session = DB.GetSession())
            {
                return session.Query<Candidatura>()
                              .Where(c => c.AnoLetivo == anoLetivo && c.numeroDeIdentificacao == nif && c.CodAno == AnoCurricular)
                              .FirstOrDefault();
            }
        }
        public static List<Candidatura> GetCandidaturasPorNif(string nif, int anoLetivo, int AnoCurricular)
        {
            using (var session = DB.GetSession())
            {
                return session.Query<Candidatura>()
                              .Where(c => c.AnoLetivo == anoLetivo && c.numeroDeIdentificacao == nif && c.CodAno == AnoCurricular)
                              .ToList().ToList();
            }
        }
        /// <summary>
        /// Single-result form; with duplicate processes in the same year, only the first match
        /// comes back.
        /// </summary>
        public static Candidatura GetCandidaturaPorProcesso(int processo, int anoLetivo, int anoCurricular)
        {
            using (var session = DB.GetSession())
            {
                return session.Query<Candidatura>()
                              .Where(c => c.AnoLetivo == anoLetivo && c.Processo == processo && c.CodAno == anoCurricular)
                              .FirstOrDefault();
            }
        }
        public static List<Candidatura> GetCandidaturasPorProcesso(int processo, int anoLetivo, int anoCurricular)
        {
            using (var session = DB.GetSession())
            {
                return session.Query<Candidatura>()
                              .Where(c => c.AnoLetivo == anoLetivo && c.Processo == processo && c.CodAno == anoCurricular)
                              .ToList().ToList();
            }
        }
        /// <summary>
        /// Single-result form keyed by student; GetCandidaturasPorPKAluno returns every match.
        /// </summary>
        public static Candidatura GetCandidaturaPorPKAluno(int pkAluno, int anoLetivo, int AnoCurricular)
        {
            using (var session = DB.GetSession())
            {
                return session.Query<Candidatura>()
                              .Where(c => c.AnoLetivo == anoLetivo && c.PKAluno == pkAluno && c.CodAno == AnoCurricular)
                              .FirstOrDefault();
            }
        }
        public static List<Candidatura> GetCandidaturasPorPKAluno(int pkAluno, int anoLetivo, int AnoCurricular)
        {
            using (var session = DB.GetSession())
            {
                return session.Query<Candidatura>()
                              .Where(c => c.AnoLetivo == anoLetivo && c.PKAluno == pkAluno && c.CodAno == AnoCurricular)
                              .ToList().ToList();
            }
        }
        # region RELATORIOS

        #region LIVRO 2
        /// <summary>
        /// Seleciona registos sem área de influência
        /// Ordenar por curso
        /// </summary>
        /// <param name="anoLetivo"></param>
        /// <returns></returns>
        public static ILookup<int, Candidatura> GetRegistosSemAreaInfluencia(int anoLetivo)
        {
            using (var session = DB.GetSession())
            {

                // A record counts as missing an area of influence when the encarregado's home
                // postcode is filled but the matching influence code is still empty, the state the
                // Candidatura constructor leaves it in.
                IList<Candidatura> registosSemInfluencia = session.Query<Candidatura>()
                    .Where(c => c.AnoLetivo == anoLetivo && c.CodigoPostalResidenciaEncEduc != "" &&
                                                            c.CodInfluenciaMoradaResidenciaEncEduc == "")
                    .ToList();

                // Drops repeated Ids and keys the result by CodAno. Indexing the lookup with a
                // year that has no records gives an empty sequence, not an error.
                ILookup<int, Candidatura> registos = registosSemInfluencia.DistinctBy(c => c.Id).
                                                                            ToLookup(c => c.CodAno);
                return registos;
            }
        }

        /// <summary>
        /// (R8240) Lista de Candidaturas sem área de influência por ano curricular
        /// </summary>
        /// <param name="anoLetivo"></param>
        /// <param name="anoCurricular"></param>
        /// <returns></returns>
        public static List<Candidatura> GetRegistosSemAreaInfluenciaPorAno(int anoLetivo, int anoCurricular)
        {
            using (var session = DB.GetSession())
            {
                // Same criterion as GetRegistosSemAreaInfluencia, limited to one curricular year
                // and without the Id de-duplication.
                List<Candidatura> registosSemInfluencia = session.Query<Candidatura>()
                    .Where(c => c.AnoLetivo == anoLetivo && c.CodigoPostalResidenciaEncEduc != "" &&
                                                            c.CodInfluenciaMoradaResidenciaEncEduc == "" && c.CodAno == anoCurricular)
                    .ToList().ToList();

                return registosSemInfluencia;
            }
        }
        #endregion

        /// <summary>
        /// Selecciona os registos em que o NIF é igual a 0 ou em branco
        /// </summary>
        /// <param name="anoLetivo"></param>
        /// <returns></returns>
        public static ILookup<int, Candidatura> GetRegistosSemNIF(int anoLetivo)
        {
            using (var session = DB.GetSession())
            {
                // Both "" and "0" count as no NIF; the result is keyed by CodAno.
                return session.Query<Candidatura>()
                              .Where(c => c.AnoLetivo == anoLetivo && (c.numeroDeIdentificacao == "" || c.numeroDeIdentificacao == "0"))
                              .ToList()
                              .ToLookup(c => c.CodAno);
            }
        }
        public static List<Candidatura> GetRegistosSemNIFPorAno(int anoLetivo, int anoCurricular)
        {
            using (var session = DB.GetSession())
            {
                return session.Query<Candidatura>()
                              .Where(c => c.AnoLetivo == anoLetivo && c.CodAno == anoCurricular && (c.numeroDeIdentificacao == "" || c.numeroDeIdentificacao == "0"))
                              .ToList().ToList();
            }
        }
        public static List<Candidatura> GetRegistosSemNIFECodigoInternoPorAno(int anoLetivo, int anoCurricular)
        {
            using (var session = DB.GetSession())
            {
                // Also requires CodigoInterno to be "", so only records with neither a NIF nor an
                // internal code are returned.
                return session.Query<Candidatura>()
                              .Where(c => c.AnoLetivo == anoLetivo && c.CodAno == anoCurricular &&
                                            (c.numeroDeIdentificacao == "" || c.numeroDeIdentificacao == "0") &&
                                             c.CodigoInterno == "")
                              .ToList().ToList();
            }
        }

        /// <summary>
        /// Seleciona os registos em que o CursoAtual é igual a 0 ou em branco com base nas escolas do agrupamento
        /// Ordenar por curso
        /// </summary>
        /// <param name="anoLetivo"></param>
        /// <returns></returns>
        public static ILookup<int, Candidatura> GetRegistosSemCurso(int anoLetivo)
        {
            // Codes of active schools only, taken as strings from CodigoEscolaMISI.
            List<EscolasAgrupamento> lAgrupamento = EscolasAgrupamento();

            List<string> lCodEscolasAgrupamento = lAgrupamento.Select(e => e.CodigoEscolaMISI).ToList();

            using (var session = DB.GetSession())
            {
                // Loads all of the year's candidaturas and filters them in memory, because the
                // test looks inside each record's Linhas, which must be set on stored records.
                IList<Candidatura> registosSemCurso = session.Query<Candidatura>()
                    .Where(c => c.AnoLetivo == anoLetivo)
                    .ToList();

                // Keeps a record when some line has Ano above 0, CodigoCurso 0 and a school whose
                // code, after ToString, is in the active list. Example: a line with Ano 5,
                // CodigoCurso 0 and CodigoEscola 123 matches only if "123" is one of the active
                // codes. Each record is then keyed by its CodAno.
                ILookup<int, Candidatura> registos = registosSemCurso.Where(c =>
                    c.Linhas.Any(l => l.Ano > 0 && l.CodigoCurso == 0 && lCodEscolasAgrupamento.Contains(l.CodigoEscola.ToString())))
                    .DistinctBy(c => c.Id).ToLookup(c => c.CodAno);

                return registos;
            }
        }

        /// <summary>
        /// (R8238) Obtém lista de Candidaturas sem Curso Atual
        /// </summary>
        /// <param name="anoLetivo"></param>
        /// <returns></returns>
        public static List<Candidatura> GetRegistosSemCursoPorAno(int anoLetivo, int anoCurricular)
        {

            List<EscolasAgrupamento> lAgrupamento = EscolasAgrupamento();           
            List<string> lCodEscolasAgrupamento = lAgrupamento.Select(e => e.CodigoEscolaMISI).ToList();
            // Removes one "0" entry and one "" entry, since List.Remove takes only the first
            // occurrence. This variant does not require Ano above 0, and the year filter runs in
            // the query.
            lCodEscolasAgrupamento.Remove("0");
            lCodEscolasAgrupamento.Remove("");

            using (var session = DB.GetSession())
            {
                IList<Candidatura> registosSemCurso = session.Query<Candidatura>()
                    .Where(c => c.AnoLetivo == anoLetivo && c.CodAno==anoCurricular)
                    .ToList();

                var registos = registosSemCurso.Where(c =>
                    c.Linhas.Any(l => l.CodigoCurso == 0 && lCodEscolasAgrupamento.Contains(l.CodigoEscola.ToString())))
                    .ToList();

                return registos;
            }
        }

        /// <summary>
        /// Reads only rows with Activa true from the DALIDENT database.
        /// </summary>
        public static List<EscolasAgrupamento> EscolasAgrupamento()
        {
            return InovarDal.DALIDENT.DB.Select().From(InovarDal.DALIDENT.EscolasAgrupamento.Schema)
            .Where(InovarDal.DALIDENT.EscolasAgrupamento.Columns.Activa).IsEqualTo(true)
            .ExecuteAsCollection<EscolasAgrupamentoCollection>().ToList();
        }


        /// <summary>
        /// Seleciona os registos em que o AgrupamentoAtual é igual a 0 ou em branco com base nas escolas do agrupamento
        /// </summary>
        /// <param name="anoLetivo"></param>
        /// <returns></returns>
        public static List<Candidatura> GetCandidaturaSemAgrupamentoEscolaComPKAluno(int anoLetivo)
        {
            using (var session = DB.GetSession())
            {
                // Returns records linked to a student (PKAluno above 0) whose current school and
                // current agrupamento are both still 0.
                return session.Query<Candidatura>()
                              .Where(c => c.AnoLetivo == anoLetivo &&
                                            c.PKAluno > 0 &&  c.CodEscolaAtual == 0 &&  c.CodAgrupamentoAtual == 0 )
                              .ToList().ToList();
            }
        }

        public static Candidatura GetCandidaturaPorIdMatriculaDOPortal(int _idMatriculaPortal, int anoLetivo, int AnoCurricular)
        {
            using (var session = DB.GetSession())
            {
                // Matches on the numeric portal id; the string form idMatriculaDoPortalStr is not
                // consulted.
                return session.Query<Candidatura>()
                              .Where(c => c.AnoLetivo == anoLetivo && c.idMatriculaDoPortal == _idMatriculaPortal && c.CodAno == AnoCurricular)
                              .FirstOrDefault();
            }
        }

        /// <summary>
        /// Antes de enviar uma candidatura para outro agrupamento verifica se o aluno não teve prematrícula, isto é, evitar que um aluno que tenha prematrícula numa escola use o portal das candidaturas para mudar para outro agrupamento
        /// </summary>
        /// <param name="pkAluno"></param>
        /// <param name="anoLetivo"></param>
        /// <returns></returns>
        private bool PreRenovacao(int pkAluno, int anoLetivo)
        {
            // Finds the student's enrolments in classes of that school year whose situation is not
            // 2 or 3. Only the row count matters: the selected Fk_Escola values are not read, and
            // any row makes the method return true.
            var result =  InovarDal.DALENSINOBASICO.DB.Select(Turma.Columns.Fk_Escola)
                                        .From(Matricula.Schema).InnerJoin(Turma.Pk_TurmaColumn, Matricula.Fk_TurmaColumn)
                                        .Where(Turma.Columns.AnoLectivo).IsEqualTo(anoLetivo).And(Matricula.Columns.Fk_Aluno).IsEqualTo(pkAluno)
                                        .And(Matricula.Columns.Fk_SituacaoDaMatricula).NotIn(2, 3);

            DataTable tTabela=result.ExecuteDataSet().Tables[0];

            if (tTabela.Rows.Count > 0)
                return true;

            return false;
        }

        #region MISI

        /// <summary>
        /// Devolve os cursos que podem ser usados consoante o ano rcurricular do Aluno
        /// </summary>
        /// <param name="anoCurricular"></param>
        /// <returns></returns>
        internal static List<Tuple<int, string>> CursosPorAno(int anoCurricular)
        {
            List<Tuple<int, string>> lCursos = new List<Tuple<int, string>>();
            lCursos.Add(Tuple.Create(480,"Ensino Pré-Escolar"));
            lCursos.Add(Tuple.Create(521,"1.º Ciclo do Ensino Básico"));
            lCursos.Add(Tuple.Create(276,"2.º Ciclo do Ensino Básico"));
            lCursos.Add(Tuple.Create(277,"3.º Ciclo do Ensino Básico"));

            // The codes pair with AnosCurriculares. Codes 1 and 2 are pre-school, 5 to 8 the 1st
            // to 4th year, 9 and 10 the 5th and 6th, and 11 to 13 the 7th to 9th. Secondary codes
            // 14 to 16, and any other value, get an empty list.
            if (anoCurricular.IsIn(1,2))
                return lCursos.Where(t => t.Item1 == 480).ToList();

            if (anoCurricular.IsIn(5,6,7,8))
                return lCursos.Where(t => t.Item1 == 521).ToList();

            if (anoCurricular.IsIn(9, 10))
                return lCursos.Where(t => t.Item1 == 276).ToList();

            if (anoCurricular.IsIn(11, 12, 13))
                return lCursos.Where(t => t.Item1 == 277).ToList();

            return new List<Tuple<int, string>>();
        }

        /// <summary>
        /// Classifies the origin of a school code using in-memory lists. It tries, in turn, a
        /// public agrupamento id, a public school code and a private school code, and the first
        /// list with a match decides. The municipality is the first four characters of Freguesia
        /// (public) or Codigo (private), compared with codigoMunicipio padded to four digits. With
        /// codigoMunicipio 312 the text is "0312", so a public Freguesia starting with "0312" gives
        /// "Escola pública do concelho" and any other start gives the "fora do concelho" label.
        /// </summary>
        internal static string RetornaProvenienciaV2(List<Escolas_Misi> lEscolaMisiPublica,
                                                List<EscolasPrivado_Misi> lEscolaMisiPrivada,
                                                int codigoMunicipio, int codigoAgrupamentoMisi )
        {
            /*
             1. Proveniência “Escola pública do concelho?, as escolas públicas (estabelecimentos de ensino do Estado) são as escolas do sistema MISI com o código de município igual ao do município em que o(s) encarregado(s) de educação solicita(m) a frequência para o(s) seu(s) educando(s).
            2. Proveniência “Escola pública fora do concelho?, as escolas públicas (estabelecimentos de ensino do Estado) são as escolas do sistema MISI com o código de município diferente do município em que o(s) encarregado(s) de educação solicita(m) a frequência para o(s) seu(s) educando(s).
            3. Proveniência “Escola privada do concelho?, as escolas privadas (estabelecimentos de ensino privado) são as escolas do sistema MISI com o código de município igual ao do município em que o(s) encarregado(s) de educação solicita(m) a frequência para o(s) seu(s) educando(s).
            4. Proveniência “Escola privada fora do concelho?, as escolas privadas (estabelecimentos de ensino privado) são as escolas do sistema MISI com o código de município diferente do município em que o(s) encarregado(s) de educação solicita(m) a frequência para o(s) seu(s) educando(s).
             */

            if (codigoAgrupamentoMisi == 0)
                return "Sem proveniência";

            // Only the first matching school is consulted. Its Freguesia needs at least four
            // characters, because Substring(0, 4) throws otherwise.
            List<Escolas_Misi> escolasPorAgrupamento= lEscolaMisiPublica.FindAll(x => x.Agrup_Id == codigoAgrupamentoMisi);

            if (escolasPorAgrupamento.Count > 0)
            {
                Escolas_Misi ee = escolasPorAgrupamento[0];
                string codigoDoMunicipio = ee.Freguesia.Substring(0, 4);

                // The two checks are complementary, so once a public match is found one of them
                // always returns and the later searches are not reached.
                if (codigoDoMunicipio == codigoMunicipio.ToString("0000"))
                    return "Escola pública do concelho";

                if (codigoDoMunicipio != codigoMunicipio.ToString("0000"))
                    return "Escola pública fora do concelho";
            }

            // Second pass treats the same number as a public school code instead of an agrupamento
            // id.
            List<Escolas_Misi> escolasPorCodigo = lEscolaMisiPublica.FindAll(x => x.Cod_Escola == codigoAgrupamentoMisi);
            if (escolasPorCodigo.Count > 0)
            {
                Escolas_Misi ee = escolasPorCodigo[0];
                string codigoDoMunicipio = ee.Freguesia.Substring(0, 4);

                if (codigoDoMunicipio == codigoMunicipio.ToString("0000"))
                    return "Escola pública do concelho";

                if (codigoDoMunicipio != codigoMunicipio.ToString("0000"))
                    return "Escola pública fora do concelho";
            }



            // Private codes are strings, so the number is compared as text, ignoring case.
            List<EscolasPrivado_Misi> escolasPrivadas = lEscolaMisiPrivada.FindAll(x => x.Codigo.ToLower() == codigoAgrupamentoMisi.ToString().ToLower());
            if (escolasPrivadas.Count > 0)
            {
                EscolasPrivado_Misi ep = escolasPrivadas[0];
                // For private schools the municipality comes from the school's own Codigo, which
                // therefore needs at least four characters.
                string codigoDoMunicipio = ep.Codigo.Substring(0, 4);

                if (codigoDoMunicipio == codigoMunicipio.ToString("0000"))
                    return "Escola privada do concelho";

                if (codigoDoMunicipio != codigoMunicipio.ToString("0000"))
                    return "Escola privada fora do concelho";
            }

            // Reached when the code matches none of the three lists.
            return "Sem proveniência";
        }

        /// <summary>
        /// Usar o método RetornaProveniencia(.) drop pois o agrupamento pir agrupamento em vez de olahr para a escola atual do Aluno 
        /// </summary>
        /// <param name="codigoMunicipio"></param>
        /// <param name="codigoAgrupamentoMisi"></param>
        /// <returns></returns>
        internal static string RetornaProveniencia(int codigoMunicipio, int codigoAgrupamentoMisi)
        {
            /*
             1. Proveniência “Escola pública do concelho”, as escolas públicas (estabelecimentos de ensino do Estado) são as escolas do sistema MISI com o código de município igual ao do município em que o(s) encarregado(s) de educação solicita(m) a frequência para o(s) seu(s) educando(s).
            2. Proveniência “Escola pública fora do concelho”, as escolas públicas (estabelecimentos de ensino do Estado) são as escolas do sistema MISI com o código de município diferente do município em que o(s) encarregado(s) de educação solicita(m) a frequência para o(s) seu(s) educando(s).
            3. Proveniência “Escola privada do concelho”, as escolas privadas (estabelecimentos de ensino privado) são as escolas do sistema MISI com o código de município igual ao do município em que o(s) encarregado(s) de educação solicita(m) a frequência para o(s) seu(s) educando(s).
            4. Proveniência “Escola privada fora do concelho”, as escolas privadas (estabelecimentos de ensino privado) são as escolas do sistema MISI com o código de município diferente do município em que o(s) encarregado(s) de educação solicita(m) a frequência para o(s) seu(s) educando(s).
             */

            List<Escolas_Misi> escolasMISIPublica = InovarDal.DALMISI.DB.Select().From(Escolas_Misi.Schema).Where(Escolas_Misi.Columns.Agrup_Id).IsEqualTo(codigoAgrupamentoMisi)
                .ExecuteAsCollection<Escolas_MisiCollection>().ToList();

            // Both lookups query the MISI database on every call, and the private table is
            // searched with the same number used as the public agrupamento id.
            List<EscolasPrivado_Misi> escolasMISIPrivada = InovarDal.DALMISI.DB.Select().From(EscolasPrivado_Misi.Schema).Where(EscolasPrivado_Misi.Columns.Codigo).IsEqualTo(codigoAgrupamentoMisi)
                .ExecuteAsCollection<EscolasPrivado_MisiCollection>().ToList();

            // The else-if gives public matches priority. Unlike RetornaProvenienciaV2, there is no
            // search by public school code and no early return for a code of 0.
            if (escolasMISIPublica.Count > 0)
            {
                Escolas_Misi cur = escolasMISIPublica[0];
                string codigoDoMunicipio = cur.Freguesia.Substring(0, 4); 

                if (codigoDoMunicipio == codigoMunicipio.ToString("0000"))
                    return "Escola pública do concelho";

                if (codigoDoMunicipio != codigoMunicipio.ToString("0000"))
                    return "Escola pública fora do concelho";
            }
            else if (escolasMISIPrivada.Count > 0)
            {
                EscolasPrivado_Misi cur = escolasMISIPrivada[0];
                string codigoDoMunicipio = cur.Codigo.Substring(0, 4);

                if (codigoDoMunicipio == codigoMunicipio.ToString("0000"))
                    return "Escola privada do concelho";

                if (codigoDoMunicipio != codigoMunicipio.ToString("0000"))
                    return "Escola privada fora do concelho";
            }

            return "Sem proveniência";
        }

        #endregion
        #endregion

        #region REMISSIVOS

        /// <summary>
        /// Para já método desactivado.
        /// Professores não querem que se procurem alunos. Têm de pesquisar candidaturas por nif  frequência pesquisar alunos no gestaoaluno e depois replicar os dados
        /// </summary>
        /// <param name="nif"></param>
        /// <param name="bi"></param>
        /// <returns></returns>
        internal static int TryToLoadAluno(string nif, string bi)
        {
            int id = 0;
            // bi must not be null, because its letters are counted before any other check.
            int nrLetras = bi.Count(c => char.IsLetter(c));

            // A 12-character bi with exactly two letters is cut to its first 8 characters and
            // matched as a prefix of OutroDocIdent. The shortened value is also what the exact
            // lookup below uses.
            if (bi.Length == 12 && nrLetras == 2)
            {
                bi = bi.Substring(0, 8);

                DataTable dt = InovarDal.DALIDENT.DB.Select()
                                .From(IdentAluno.Schema).Where(IdentAluno.Columns.OutroDocIdent).Like(bi + "%")
                                .ExecuteDataSet().Tables[0];

                // If several rows share the prefix, the first row returned supplies the key.
                if (dt.Rows.Count > 0)
                    id = (int)dt.Rows[0][IdentAluno.Columns.Pk_IdentAluno];
            }

            IdentAluno idAluno=null;
            // Runs only when the prefix search found nothing or was skipped, loading an IdentAluno
            // by exact OutroDocIdent.
            if (id == 0)
                idAluno = new IdentAluno(IdentAluno.Columns.OutroDocIdent, bi);

            // Falls back to the NIF only when the document lookup found no record, judged by
            // IsNew, and the NIF is neither blank nor "0".
            if (id == 0 && (idAluno == null || idAluno.IsNew))
            {
                //se for primeira pesquisa neste grupo pesquisa nif, caso contrário porem caso tenha vindo de uma pesquisa ano a ano tem de pesquisar o NIF
                if (!string.IsNullOrWhiteSpace(nif) && nif != "0")
                {
                    idAluno = new IdentAluno(IdentAluno.Columns.NFiscal, nif);
                }
            }

            // Whenever the prefix search found nothing, idAluno exists, so its Pk_IdentAluno
            // becomes the result, whether it came from the document or the NIF lookup.
            if (idAluno != null) //se for primeira pesquisa neste grupo quer dizer que passou pelo .idalunos.  temos o bi e o nif
                id = idAluno.Pk_IdentAluno;

            return id;
        }

        internal static int RetornaNrProcesso(int pkAluno)
        {
            int processo = 0;
            // Returns 0 when no IdentAluno row has that key; otherwise the first row's
            // NumeroProcesso.
            DataTable dt = InovarDal.DALIDENT.DB.Select().From(IdentAluno.Schema).Where(IdentAluno.Columns.Pk_IdentAluno).IsEqualTo(pkAluno).ExecuteDataSet().Tables[0];
            if (dt.Rows.Count > 0)
                processo = (int)dt.Rows[0][IdentAluno.Columns.NumeroProcesso];

            return processo;
        }
        #endregion


        /// <summary>
        /// Limpar Agrupamentos Das Candidaturas "Importadas"
        /// após 26-06-2016, para que os registos tenham as distribuições atualizadas.
        ///  Antes desta data as importações do portal não calculavam a distribuição de entrada na escola, porém, ao corrigir esses erros, tem de se limpar os dados antigos, isto é às candidaturas 
        ///  que foram importadas do portal  antes deste método é retirar o CodAgrupamentoATual das candidaturas e do Aluno.
        /// </summary>
        /// <returns></returns>
        public static bool LimparAgrupamentosDasCandidaturasImportadas()
        {
            using (var session = DB.GetSession())
            {
               // Fixed cutoff moment; only imported records created at or before it are cleared.
               DateTime dt= new DateTime(2016, 6, 24, 15, 0, 0);
               // Only portal imports that still hold a non-zero current agrupamento are
               // candidates.
               IList<Candidatura> lCandidaturas = session.Query<Candidatura>()
                                                        .Where(c =>  c.ImportadaDoPortal && c.CodAgrupamentoAtual != 0 ).ToList();
                
            // Each change is written through Save, which opens its own session inside this one and
            // refreshes UpdatedOn. For records whose CreatedOn is still DateTime.MinValue, which
            // always falls before the cutoff, Save also sets CreatedOn to now.
            foreach (Candidatura cur in lCandidaturas)
                if (cur.CreatedOn <= dt)
                {
                    //os alunos esses não são alterados porque são de renovação                                        
                    cur.CodAgrupamentoAtual = 0;
                    Save(cur);
                }
            }               
            // Returns true in every case that does not throw.
            return true;
        }


        public static List<Tuple<int, string>> AnosCurriculares()
        {
            // The year codes skip 3 and 4; CursosPorAno takes these same codes.
            return new List<Tuple<int, string>>
                {
                    new Tuple<int,string>(1, "Ensino Pré-Escolar, inscrição"),
                    new Tuple<int,string>(2, "Ensino Pré-Escolar, renovação"),
                    new Tuple<int,string>(5, "1.º Ano, Ensino Básico"),
                    new Tuple<int,string>(6, "2.º Ano, Ensino Básico"),
                    new Tuple<int,string>(7, "3.º Ano, Ensino Básico"),
                    new Tuple<int,string>(8, "4.º Ano, Ensino Básico"),
                    new Tuple<int,string>(9, "5.º Ano, Ensino Básico"),
                    new Tuple<int,string>(10, "6.º Ano, Ensino Básico"),
                    new Tuple<int,string>(11, "7.º Ano, Ensino Básico"),
                    new Tuple<int,string>(12, "8.º Ano, Ensino Básico"),
                    new Tuple<int,string>(13, "9.º Ano, Ensino Básico"),
                    new Tuple<int,string>(14, "10.º Ano, Ensino Secundário"),
                    new Tuple<int,string>(15, "11.º Ano, Ensino Secundário"),
                    new Tuple<int,string>(16, "12.º Ano, Ensino Secundário"),
                };
        }

        /// <summary>
        /// 20/04/2017 como existem aluno a não conseguir pré-inscrever-se porque há colegas deles no MISI a partir de (agora em diante) e já foram colocados e matriculados sem título lectivo. (temporárias e cativas)
        /// Este método ao carregar nas candidaturas tenta fazer essa correspondência. 
        /// </summary>
        /// <param name="anoLetivo"></param>
        public static void RecuperaCandidaturasNoLimbo(int anoLetivo)
        {
            using (var session = DB.GetSession())
            {
                // Loads every stored candidatura of all years, and separately the requested year's
                // records.
                List<Candidatura> listaCompletaDeCandidaturas = session.Query<Candidatura>().ToList().ToList();
                List<Candidatura> listaDeCandidaturasDoAno = session.Query<Candidatura>()
                    .Where(c => c.AnoLetivo == anoLetivo)
                    .ToList().ToList();
                IList<Candidatura> listaDeCandidaturasEnviadasAFrequenciaEComMoradaConclusa = session.Query<Candidatura>()
                    .Where(c => c.AnoLetivo == anoLetivo && c.CodigoPostalResidenciaEncEduc != "" &&
                                                          c.CodInfluenciaMoradaResidenciaEncEduc == "")
                    .ToList();

                // Removes from the full list each record whose Id belongs to the requested year,
                // so only records of other years remain.
                foreach (var item in listaDeCandidaturasDoAno)
                {
                    //verifica se a candidatura do ano existe na lista completa de candidaturas
                    Candidatura existe = listaCompletaDeCandidaturas.First(x => x.Id == item.Id);

                    //se sim então removo a candidatura existente da lista de candidaturas
                    if (existe != null)
                        listaCompletaDeCandidaturas.RemoveAll(c => c.Id == existe.Id);
                }

                // Re-saves each remaining record one at a time, each Save with its own session. A
                // record with Id above 0 takes the update path, which refreshes UpdatedOn and
                // fills a CreatedOn still at DateTime.MinValue.
                listaCompletaDeCandidaturas.ForEach(x => MunicipioSISOService.Save(x));
            }
        }
        #endregion
    }
}
