/*
 * Maps the hotel application's entity classes to database tables through Entity Framework 6. Each
 * DbSet property exposes one entity type for querying and for saving through SaveChanges.
 * OnModelCreating runs once, when the model is first built, and turns off two default conventions
 * before any table is mapped. The region blocks only group the sets and have no effect at runtime.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Conventions;
using ZarzadzanieHotelem.Model.Entities;

namespace ZarzadzanieHotelem.Model.Database
{
    /// <summary>
    /// Every set below becomes part of one model. Adding or removing a DbSet changes the schema the
    /// context expects, so the database must match.
    /// </summary>
    public class HotelDbContext : DbContext
    {
        /// <summary>
        /// Entity Framework first looks for a connection string with this name in the application
        /// configuration. If none is found, it uses the name as the database name on the default
        /// connection.
        /// </summary>
        public HotelDbContext()
            : base("HotelDbContext")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // With this convention removed, tables take the singular entity class names, for
            // example Pokoj rather than a pluralized form. Renaming an entity class renames its
            // expected table.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            // Required one-to-many relationships no longer delete dependents when their principal
            // is deleted. Dependent rows must be removed or reassigned before their principal.
            modelBuilder.Conventions.Remove<OneToManyCascadeDeleteConvention>();
            // The base call comes after the removals so the default setup still runs on the
            // changed conventions.
            base.OnModelCreating(modelBuilder);            
        }

        # region KategoriaAdres
        public DbSet<Adres> Adresy { get; set; }
        public DbSet<Wojewodztwo> Wojewodztwa { get; set; }
        #endregion

        # region KategoriaOds
        # region Podkategoria FormaZaplaty
        public DbSet<FormaZaplaty> FormyZaplaty { get; set; }        
        #endregion
        #region Podkategoria Uprawnienie
        public DbSet<UprawnieniePracownika> UprawnieniaPracownika { get; set; }
        #endregion
        # endregion

        # region KategoriaOsoba
        # region Podkategoria DokumentTozsamosci
        public DbSet<DokumentTozsamosci> DokumentyTozsamosci { get; set; }
        #endregion
        # region Podkategoria Pracownik
        public DbSet<Pracownik> Pracownicy { get; set; }
        #endregion
        # region Podkategoria GoscHotelowy
        public DbSet<GoscHotelowy> GoscieHotelowi { get; set; }
        #endregion
        # endregion        
        
        # region KategoriaOperacjaHotelowa
        # region Podkategoria Status
        public DbSet<StatusOperacjiHotelowej> StatusyOperacjiHotelowej { get; set; }
        #endregion
        # region Podkategoria OperacjaHotelowa
        public DbSet<Kontrahent> Kontrahenci { get; set; }
        public DbSet<OperacjaHotelowa> OperacjeHotelowe { get; set; }
        /// <summary>
        /// The table name comes from the Zameldowanie class, not from this property name. The same
        /// applies to TypTowaruUslugi and DaneObiektu.
        /// </summary>
        public DbSet<Zameldowanie> Zameldowanie { get; set; }        
        #endregion
        # endregion

        # region KategoriaTowarUsluga
        #region Podkategoria TypTowaruUslugi
        public DbSet<TypTowaruUslugi> TypTowaruUslugi { get; set; } 
        #endregion
        #region Podkategoria KategoriaTowaruUslugi
        public DbSet<KategoriaTowarUsluga> KategorieTowaryUslugi { get; set; } 
        #endregion
        #region Podkategoria SatwkaVAT
        public DbSet<StawkaVat> StawkiVat { get; set; } 
        #endregion
        #region Podkategoria JednostkaMiary
        public DbSet<JednostkaMiary> JednostkiMiary { get; set; } 
        #endregion
        #region Podkategoria TowarUslugi
        public DbSet<TowarUsluga> TowaryUslugi { get; set; } 
        #endregion
        # endregion

        # region KategoriaFaktura
        #region PodkategoriaFaktura
        public DbSet<Faktura> Faktury { get; set; } 
        #endregion
        # endregion

        # region KategoriaPokoj
        #region Podkategoria StandardPokoju
        public DbSet<StandardPokoju> StandardyPokoi { get; set; } 
        #endregion
        #region Podkategoria Pokoj
        public DbSet<Pokoj> Pokoje { get; set; } 
        #endregion
        #region Podkategoria OperacjaHotelowaPokoj
        public DbSet<OperacjaHotelowa_Pokoj> OperacjeHotelowe_Pokoje { get; set; } 
        #endregion
        # endregion

        # region KategoriaZamowienia
        #region Podkategoria Zamowienie
        public DbSet<Zamowienie> Zamowienia { get; set; } 
        #endregion
        #region Podkategoria SzczegolowZamowienia
        public DbSet<SzczegolZamowienia> SzczegolyZamowienia { get; set; } 
        #endregion
        # endregion

        #region KategoriaCennik
        #region Podkategoria Cennik
        public DbSet<CennikPokoje> CennikiPokoje { get; set; }
        #endregion
        #region Podkategoria PozycjaCennika
        public DbSet<PozycjaCennikaPokoje> PozycjeCennikaPokoje { get; set; }
        #endregion
        #endregion

        #region KategoriaParametry
        #region Podkategoria DaneObiektu
        public DbSet<DaneObiektu> DaneObiektu { get; set; }
        #endregion
        #endregion

        #region Podkategoria PozycjaFaktury
        /// <summary>
        /// This set sits outside the category regions but maps like every other set.
        /// </summary>
        public DbSet<PozycjaFaktury> PozycjeFaktury { get; set; }
        #endregion
    }
}
