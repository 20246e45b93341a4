using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using GalaSoft.MvvmLight.Messaging;

namespace ZarzadzanieHotelem.Controls
{
    /// <summary>
    /// głowny pasek wyboru
    /// </summary>
    public partial class Menu3D : UserControl
    {
        /// <summary>
        /// obiekty 3d bedace przyciskami 
        /// </summary>
        private GeometryModel3D[] tabButton;

        /// <summary>
        /// indeks obecnie wybranego obiektu
        /// </summary>
        private int selectedIndex = -1;

        /// <summary>
        /// czy myszka jest aktualnie ustawiona nad przyciskiem
        /// </summary>
        private bool[] isMouseOver;

        /// <summary>
        /// czy myszka była ustawiona nad przyciskiem w poprzedniej klatce
        /// </summary>
        private bool[] isMouseOverPreviev;

        /// <summary>
        /// story board sterujący przesunieciem paska w miejsce nie aktualnego widoku
        /// </summary>
        private Storyboard nextStoryboard;

        /// <summary>
        /// story board sterujący przesunieciem paska w miejsce poprzedniego widoku
        /// </summary>
        private Storyboard earlierStoryboard;

        //tytuł poszczególnych przycisków
        private string[] tabDisplayTitle = new string[10] {
            "Wyłącz program",
            "Dane obiektu / ustawienia",
            "Zarządzanie bazą",
            "Budynek",
            "Rezerwacje",
            "Zarządzanie bazą",
            "Dane obiektu / ustawienia",
            "Wyłącz program",
            "Budynek",
            "Rezerwacje"};

        //nazwy materiałów przycisków w stanie normalnym
        private string[] tabNameOfTexturasNormal = new string[10] { 
            "powerNormal", 
            "settingsNormal", 
            "hotelPanelNormal", 
            "hotelArchNormal", 
            "hotelReceptionNormal",
            "hotelPanelNormal", 
            "settingsNormal", 
            "powerNormal", 
            "hotelArchNormal", 
            "hotelReceptionNormal" };

        //nazwy materiałów przycisków gdy kursor znajduje się w obrebie widoczności
        private string[] tabNameOfTexturasMouseOver = new string[10] { 
            "powerMouseOver", 
            "settingsMouseOver", 
            "hotelPanelMouseOver",
            "hotelArchMouseOver", 
            "hotelReceptionMouseOver",
            "hotelPanelMouseOver",
            "settingsMouseOver", 
            "powerMouseOver", 
            "hotelArchMouseOver", 
            "hotelReceptionMouseOver" };

        /// <summary>
        /// konstruktor
        /// </summary>
        public Menu3D()
        {
            InitializeComponent();

            //ustawienie tablic i nadanie wartości
            isMouseOver = new bool[10];
            isMouseOverPreviev = new bool[10];
            tabButton = new GeometryModel3D[10];

            //odnajdywanie poszczególnych obiektów 3d i przypisanie ich do tablicy
            tabButton[0] = viewport3DROOT.FindName("btnPower1") as GeometryModel3D;
            tabButton[1] = viewport3DROOT.FindName("btnSettings1") as GeometryModel3D;
            tabButton[2] = viewport3DROOT.FindName("btnHotelPanel1") as GeometryModel3D;
            tabButton[3] = viewport3DROOT.FindName("btnHotelArch1") as GeometryModel3D;
            tabButton[4] = viewport3DROOT.FindName("btnHotelReception1") as GeometryModel3D;
            tabButton[5] = viewport3DROOT.FindName("btnPower2") as GeometryModel3D;
            tabButton[6] = viewport3DROOT.FindName("btnSettings2") as GeometryModel3D;
            tabButton[7] = viewport3DROOT.FindName("btnHotelPanel2") as GeometryModel3D;
            tabButton[8] = viewport3DROOT.FindName("btnHotelArch2") as GeometryModel3D;
            tabButton[9] = viewport3DROOT.FindName("btnHotelReception2") as GeometryModel3D;

            //odnajdywanie story boardów i podpięcie eventu zwalniającego przyciski nawigacyjne
            earlierStoryboard = Resources["EarlierStory"] as Storyboard;
            earlierStoryboard.Completed += unlockButtons;
            nextStoryboard = Resources["NextStory"] as Storyboard;
            nextStoryboard.Completed += unlockButtons;
        }

        /// <summary>
        /// metoda wliguj podczas kiedy zostanie wciśnięty lewy przycisk myszki
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            //jeśli obiekt jest rzeczywiście zaznaczony
            if (selectedIndex >= 0)
            {
                //wysyła informację do MenuViewModel nazwę wybranego widoku
                Messenger.Default.Send(tabDisplayTitle[selectedIndex], "MAIN_MENU");
            }
        }

        /// <summary>
        /// metoda wliguj podczas poruszania myszki
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            //pobiera punkt w którym znajduje się myszka
            Point mouseposition = e.GetPosition(viewport3DROOT);

            //zerowanie wyboru, gdy myszka zeszła z przycisku na puste miejsce; hitTestDown ustawi go ponownie, jeśli trafi w przycisk
            selectedIndex = -1;
            LabelDisplayTitle.Content = "Menu główne";
            for (int i = 0; i < 10; i++)
            {
                if (isMouseOverPreviev[i])
                    tabButton[i].Material = Application.Current.Resources[tabNameOfTexturasNormal[i]] as DiffuseMaterial;
                isMouseOverPreviev[i] = false;
            }

            //do każdego elementu viewport wywołuje metodę z parametrami sprawdzjącymi czy dany obiekt 3d został wykryty pod myszką
            VisualTreeHelper.HitTest(viewport3DROOT,
                    null,
                    new HitTestResultCallback(hitTestDown),
                    new PointHitTestParameters(mouseposition));
        }

        /// <summary>
        /// metoda sprawdzająca czy obiekt 3d został wykryty pod myszką
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private HitTestResultBehavior hitTestDown(HitTestResult result)
        {
            //sprawdza czy aktualny element viewport3D jest rzeczywiście elementem 3D
            RayMeshGeometry3DHitTestResult rayResult = result as RayMeshGeometry3DHitTestResult;
            if (rayResult == null)
            {
                return HitTestResultBehavior.Continue;
            }

            //sprawdza czy ten element 3d jest modelem obrysowanym siatką 3d
            GeometryModel3D geom = rayResult.ModelHit as GeometryModel3D;
            if (geom == null)
            {
                return HitTestResultBehavior.Continue;
            }

            //sprawdza czy który z viewportutur przecina się z modelem w punkcie gdzie znajduje się myszka,
            //jeśli tak to ustawia odpowiednią wartość w tablicy
            for (int i = 0; i < 10; i++)
            {
                if (rayResult.ModelHit == tabButton[i])
                    isMouseOver[i] = true;
                else
                    isMouseOver[i] = false;
            }

            //w przypadku poruszenia myszka z obiektu: ponownie ustawienie domyślnych zmiennych
            selectedIndex = -1;
            LabelDisplayTitle.Content = "Menu główne";

            //dla każdego przycisku
            for (int i = 0; i < 10; i++)
            {
                //jeśli znajduje się nad nim myszka
                if (isMouseOver[i])
                {
                    //przypisuje do zmiennych odpowiednie wartości
                    selectedIndex = i;
                    LabelDisplayTitle.Content = tabDisplayTitle[i];
                }

                //jeśli myszka zmieniła stan znajdowania się nad przyciskiem
                if (isMouseOver[i] != isMouseOverPreviev[i])
                {
                    //jeśli myszka aktualnie znajduje się nad przyciskiem pobiera dla niego właściwy materiał na stan "nad kursorem"
                    if (isMouseOver[i])
                    {
                        tabButton[i].Material = Application.Current.Resources[tabNameOfTexturasMouseOver[i]] as DiffuseMaterial;
                    }
                    //jeśli myszka przestała znajdować się nad przyciskiem pobiera dla niego właściwy materiał na stan "domyślny"
                    else
                    {
                        tabButton[i].Material = Application.Current.Resources[tabNameOfTexturasNormal[i]] as DiffuseMaterial;
                    }
                }

                //przypisuje stan przycisku (jest/nie jest naciśnięty)
                isMouseOverPreviev[i] = isMouseOver[i];
            }
            //zwraca status wyszukiwania
            return HitTestResultBehavior.Stop;
        }

        /// <summary>
        /// metoda wliguj podczas wciśnięcia przycisku nawigacji w prawo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            setIsButtonsEnabled(false);
            earlierStoryboard.Begin();
        }

        /// <summary>
        /// metoda wliguj podczas wciśnięcia przycisku nawigacji w lewo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            setIsButtonsEnabled(false);
            nextStoryboard.Begin();
        }

        /// <summary>
        /// metoda ustawia widzialność przycisków nawigacji
        /// </summary>
        /// <param name="isEnabled"></param>
        private void setIsButtonsEnabled(bool isEnabled)
        {
            BtnLeft.IsEnabled = isEnabled;
            BtnRight.IsEnabled = isEnabled;
        }

        /// <summary>
        /// zwalnia przyciski jeśli włączony jest story board
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void unlockButtons(object sender, EventArgs e)
        {
            setIsButtonsEnabled(true);
        }
    }
}
