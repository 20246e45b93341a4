/*
 * Sets MVVM Light's SimpleIoc as the CommonServiceLocator provider and registers the data service
 * and both view models in the static constructor. That constructor runs once per app domain,
 * before any instance property can resolve a view model through ServiceLocator.Current.
 */
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Design;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel;

namespace ZarzadzanieHotelem.ViewModel.Locators
{
    public class ViewModelLocator
    {
        static ViewModelLocator()
        {
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            // In the designer, IDataService resolves to DesignDataService; at run time it resolves
            // to DataService.
            if (ViewModelBase.IsInDesignModeStatic)
            {
                SimpleIoc.Default.Register<IDataService, DesignDataService>();
            }
            else
            {
                SimpleIoc.Default.Register<IDataService, DataService>();
            }

            SimpleIoc.Default.Register<MainViewModel>();
            SimpleIoc.Default.Register<ZarzadzanieBazaViewModel.ZarzadzanieBazaViewModel>();


        }

        public MainViewModel Main
        {
            get
            {
                // SimpleIoc caches the default instance, so every read of Main returns the same
                // view model.
                return ServiceLocator.Current.GetInstance<MainViewModel>();
            }
        }

        public ZarzadzanieBazaViewModel.ZarzadzanieBazaViewModel ZarzadzanieBaza
        {
            get
            {
                return ServiceLocator.Current.
                    GetInstance<ZarzadzanieBazaViewModel.ZarzadzanieBazaViewModel>();
            }
        }

        public static void Cleanup()
        {
        }
    }
}
