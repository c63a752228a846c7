using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ValidationMethods.ValidationRulesBinding
{
    /// <summary>
    /// Interaction logic for CustomerView.xaml
    /// </summary>
    public partial class CustomerView : Window
    {
        public CustomerView()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the sliders, the text box and the
            // resource used below.
            InitializeBinding();
        }

        /// <summary>
        /// The resource is the same StringLengthCheck the XAML rule receives, so binding its
        /// properties makes the rule follow the sliders and message box live. Slider values snap to
        /// whole numbers before reaching the int properties. If min exceeds max, every string
        /// fails.
        /// </summary>
        public void InitializeBinding()
        {
            //  Take a binding to the Slider.
            Binding MaxStringLengthSliderBinding = new Binding();
            MaxStringLengthSliderBinding.Source = MaxStringValueSlider;
            MaxStringLengthSliderBinding.Path = new PropertyPath(Slider.ValueProperty);

            Binding MinStringLengthSliderBinding = new Binding();
            MinStringLengthSliderBinding.Source = MinStringValueSlider;
            MinStringLengthSliderBinding.Path = new PropertyPath(Slider.ValueProperty);
            // Take a binding to the user-defined error message on the TextBox named
            // txtboxErrorMsg.
            Binding errMsgTxtBoxBinding = new Binding();
            errMsgTxtBoxBinding.Source = txtboxErrorMsg;
            errMsgTxtBoxBinding.Path = new PropertyPath(TextBox.TextProperty);
            // Associate the dynamic bindings with StringValidationRule.
            StringLengthCheck StringLengthObj = (StringLengthCheck)this.Resources["aStringLengthCheckObj"];
            BindingOperations.SetBinding(StringLengthObj, StringLengthCheck.MinStringLengthProperty, MinStringLengthSliderBinding);
            BindingOperations.SetBinding(StringLengthObj, StringLengthCheck.MaxStringLengthProperty, MaxStringLengthSliderBinding);
            BindingOperations.SetBinding(StringLengthObj, StringLengthCheck.ErrorMessageProperty, errMsgTxtBoxBinding);
        }

        /// <summary>
        /// The binding uses UpdateSourceTrigger Explicit, so validation runs only when UpdateSource
        /// is called here; typing alone never updates FirstName or shows an error.
        /// </summary>
        private void btnValidate_Click(object sender, RoutedEventArgs e)
        {
            string errorMessages = string.Empty;
            // Fetch the BindingExpression for the txtFirstName TextBox.
            BindingExpression txtFirstNameBindingExpr =
                       txtFirstName.GetBindingExpression(TextBox.TextProperty);
            // Update the source.
            txtFirstNameBindingExpr.UpdateSource();
            // Check the changes in the txtFirstName textBox.  If there are validation
            // Error(s) then continue to retrieve those error messages and display the list.
            // If valid then a MessageBox reports a successful validation.
            if (Validation.GetHasError(txtFirstName))
            {
                // Retrieve the collection of validation errors and add each error messages
                // to the errorMessages string object.
                foreach (ValidationError validationError in
                                   Validation.GetErrors(txtFirstName))
                    errorMessages += validationError.ErrorContent + System.Environment.NewLine;
                // Display the error messages held by the errorMessages string object.
                MessageBox.Show(errorMessages);
            }
            else
                MessageBox.Show("Validation succeeded for first name property.");
        }

    }
}
