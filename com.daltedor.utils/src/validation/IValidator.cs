namespace com.daltedor.utils.validation {

    /**
     * Interface for Any kind of validation
     */
    public interface IValidator {	    
	    /**
	     * 
	     * @param value the value to check
	     * @return  whether the value is valid or not
	     */
	    bool isValid(object value, IAskUser askUser, IProperties context);

	    /**
	     * 	    
	     * @return error message when value is not valid
	     */
	    string getErrorMessage();

    }
}
